/*
 * Holds the extra input fields placed on a document, grouped by kind into five lists. Every kind
 * derives from BaseSignatureField. Each one therefore shares an id, a tag, a rectangle given by
 * start and end coordinates, a page number and a required flag. The Id is the value that
 * DocumentSignetRequest sends back as additional_field_id when the signer submits values for these
 * fields.
 */
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Documents;

public class DocumentAdditionalFieldResult
{
    [JsonProperty("additional_field")]
    public List<FreeTextField> AdditionalFields { get; set; }

    [JsonProperty("check_box_field")]
    public List<CheckBoxField> CheckBoxFields { get; set; }

    [JsonProperty("fill_text_field")]
    public List<FillTextField> FillTextFields { get; set; }
    [JsonProperty("label_field")]
    public List<LabelTextField> LabelTextFields { get; set; }
    [JsonProperty("additional_sign_field")]
    public List<AdditionalSignatureField> AdditionalSignFields { get; set; }
}

/// <summary>
/// Both corners of the field rectangle plus page_no place the field. The keys here are
/// point_start_x and the like, unlike the signing_point_* keys in SignatureField.
/// </summary>
public class BaseSignatureField
{

    [JsonProperty("additional_field_id")]
    public string? Id { get; set; }
    [JsonProperty("tag")]
    public string? Tag { get; set; }
    [JsonProperty("point_start_x")]
    public double PointStartX { get; set; }
    [JsonProperty("point_start_y")]
    public double PointStartY { get; set; }
    [JsonProperty("point_end_x")]
    public double PointEndX { get; set; }
    [JsonProperty("point_end_y")]
    public double PointEndY { get; set; }
    [JsonProperty("page_no")]
    public int PageNo { get; set; }
    [JsonProperty("is_required")]
    public Enums.SignFieldRequried Required { get; set; }
}

public class FreeTextField : BaseSignatureField
{
    [JsonProperty("free_text")]
    public string? FreeText { get; set; }
    [JsonProperty("comment")]
    public string? Comment { get; set; }
    [JsonProperty("placeholder_text")]
    public string? PlaceholderText { get; set; }
    /// <summary>
    /// A double read from font_size_scale; it defaults to 0 when the payload omits it.
    /// </summary>
    [JsonProperty("font_size_scale")]
    public double FontSizeScale { get; set; }
}

public class CheckBoxField : BaseSignatureField
{
    [JsonProperty("checked")]
    public Enums.CheckBoxState CheckedState { get; set; }

    /// <summary>
    /// The current checked state and the default state are kept as two separate CheckBoxState
    /// values.
    /// </summary>
    [JsonProperty("is_default_checked")]
    public Enums.CheckBoxState IsDefaultChecked { get; set; }
}


public class FillTextField : BaseSignatureField
{
    [JsonProperty("fill_text")]
    public string FillText { get; set; }
    [JsonProperty("comment")]
    public string Comment { get; set; }
    [JsonProperty("placeholder_text")]
    public string PlaceholderText { get; set; }
}

public class LabelTextField : BaseSignatureField
{
    [JsonProperty("label_text")]
    public string LabelText { get; set; }
    [JsonProperty("comment")]
    public string Comment { get; set; }
}

/// <summary>
/// This class adds no members. It exists so additional_sign_field deserializes into its own element
/// type with only the base geometry.
/// </summary>
public class AdditionalSignatureField : BaseSignatureField
{

}
