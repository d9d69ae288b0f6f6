/*
 * Backs one row in a list of additional-folder pickers, where every row holds the same shared
 * collection of rows and compares its choice against the other rows. Choosing a folder publishes
 * the folder name through the event aggregator, then flags the row as duplicated when another row
 * holds the same folder id. Changing that flag publishes its own event and refreshes the border
 * bindings. When a row moves off a folder, one remaining holder of the old folder can have its
 * flag cleared.
 */
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Views.ViewModel.DocumentDetail;
using AgreeApp.Views.ViewModel.Request;
using Prism.Events;
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace AgreeApp.Views.Model.Request;

/// <summary>
/// This is class for Additional Folder item in list Additional Folder
/// </summary>
public class TemplateAdditionalFolderPickerModel : BindableBase
{
    private readonly IEventAggregator _eventAggregator;
    /// <summary>
    /// The shared list of all rows, this one included; the duplicate count and the clean-up after a
    /// change both read from it.
    /// </summary>
    private readonly ObservableCollection<TemplateAdditionalFolderPickerModel> _listAdditionalFolders;
    public ObservableCollection<FolderRecord> ListFolders { get; set; }
    public bool IsLayoutFull { get; set; }
    public bool IsInActive { get; set; }
    public TemplateAdditionalFolderPickerModel(ObservableCollection<TemplateAdditionalFolderPickerModel> templateAdditionalFolders)
    {
        _eventAggregator = Ioc.Current.Resolve<IEventAggregator>();
        _listAdditionalFolders = templateAdditionalFolders;
    }
    private FolderRecord _selectedFolder;
    public FolderRecord SelectedFolder
    {
        get => _selectedFolder;
        set
        {
            var lastSelectedFolder = _selectedFolder;
            // SetProperty runs SelectedFolderChanged first, so this row's new flag is set before
            // the old folder is cleaned up, and this row drops out of the query below because it
            // no longer holds the old id. Example: rows A and B both hold folder X and are
            // flagged; A picks Y, B is the only row left on X, every such row is flagged, so B is
            // cleared.
            SetProperty(ref _selectedFolder, value, SelectedFolderChanged);
            if (lastSelectedFolder is not null && lastSelectedFolder.FolderId != value?.FolderId)
            {
                var additionalFolderDuplicatedItems = _listAdditionalFolders?.Where(folder => folder.SelectedFolder != null)?.Where(folder => folder.SelectedFolder.FolderId == lastSelectedFolder.FolderId);
                bool? isAllAdditionalFolderDuplicated = additionalFolderDuplicatedItems?.All(folder => folder.IsDuplicated);
                if (isAllAdditionalFolderDuplicated == true)
                {
                    var itemNeedUpdateIsDuplicated = additionalFolderDuplicatedItems?.FirstOrDefault();
                    if (itemNeedUpdateIsDuplicated is not null)
                        itemNeedUpdateIsDuplicated.IsDuplicated = false;
                }
            }
        }
    }
    private void SelectedFolderChanged()
    {
        if (SelectedFolder is null)
            return;
        // Update text button when choose folder
        PublicEventWhenPropertyFolderChanged();
        // The count includes this row, so more than one means another row shares the id; only this
        // row's flag is set here.
        IsDuplicated = _listAdditionalFolders.Count(arg => arg.SelectedFolder?.FolderId == SelectedFolder.FolderId) > 1;
    }
    public bool CanDelete { get; set; }
    private bool _isDulicated = false;
    public bool IsDuplicated
    {
        get => _isDulicated;
        set
        {
            SetProperty(ref _isDulicated, value, IsDuplicatedFolderChanged);
        }
    }
    private void IsDuplicatedFolderChanged()
    {
        _eventAggregator.GetEvent<IsDuplicatedFolderChangedEvent>().Publish(new FolderIsDuplicatedChangedEventModel() { IsDuplicated = IsDuplicated });
        RaisePropertyChanged(nameof(BorderWidth));
        RaisePropertyChanged(nameof(BorderColor));
    }
    public double BorderWidth => IsDuplicated ? 1 : 0;
    public Color BorderColor => !IsDuplicated ? Styles.Colors.ItemFreeTextBorderColor : Microsoft.Maui.Graphics.Colors.Green;
    private void PublicEventWhenPropertyFolderChanged()
    {
        _eventAggregator.GetEvent<FolderPropertyChangedEvent>().Publish(SelectedFolder.FolderName);
    }
}
