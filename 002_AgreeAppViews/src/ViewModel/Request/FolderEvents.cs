using Prism.Events;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// Published when an additional storage folder becomes, or stops being, a duplicate of another.
/// </summary>
public class IsDuplicatedFolderChangedEvent : PubSubEvent<FolderIsDuplicatedChangedEventModel>
{
}

/// <summary>
/// Published with the folder name when an additional storage folder is chosen.
/// </summary>
public class FolderPropertyChangedEvent : PubSubEvent<string>
{
}

public class FolderIsDuplicatedChangedEventModel
{
    public bool IsDuplicated { get; set; }
}
