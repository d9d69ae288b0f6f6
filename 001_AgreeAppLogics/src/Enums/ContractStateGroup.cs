namespace AgreeApp.Logics.Enums;

/// <summary>
/// Search filter that covers several ContractState codes at once; the numbers in each summary are
/// those codes.
/// </summary>
public enum ContractStateGroup
{
    /// <summary>
    /// 11, 21, 100 : Required action
    /// </summary>
    ActionRequired = 1,

    /// <summary>
    /// 12, 22 : Confirming
    /// </summary>
    WaitingForConfirmation = 2,

    /// <summary>
    /// 60, 90 : Expired
    /// </summary>
    Expired = 3,

    /// <summary>
    /// 50, 51, 200 : Completed
    /// </summary>
    End = 4
}
