using AgreeApp.Logics.Enums;

namespace AgreeApp.Views.Model.Request;

/// <summary>
/// This is class for FillField item in document template
/// </summary>
public class TemplateFillFieldModel
{
    public string FillFieldId { get; set; }

    public string InsertItemId { get; set; }

    public string Comment { get; set; }

    /// <summary>
    /// Null means no state is set, which is distinct from every CheckBoxState value.
    /// </summary>
    public CheckBoxState? Checked { get; set; }
}
