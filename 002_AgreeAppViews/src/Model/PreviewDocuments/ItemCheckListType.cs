namespace AgreeApp.Views.Model.PreviewDocuments
{
    /// <summary>
    /// Kind of a preview checklist item; the signing date is filled in automatically.
    /// </summary>
    public enum ItemCheckListType
    {
        Normal,
        SigningDateAutomatic,
    }
}
