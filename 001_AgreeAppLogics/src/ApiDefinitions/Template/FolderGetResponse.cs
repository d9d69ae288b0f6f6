/*
 * Reads the folder list answer. Each folder record pairs an id and name with default-selection and
 * change-lock flags, kept separately for sending and receiving.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Template;

/// <summary>
/// The folders sit under the result key, which is null if absent.
/// </summary>
public class FolderGetResponse : ResponseBase
{
    /// <summary>
    /// Stays null when the body lacks result.
    /// </summary>
    [JsonProperty("result")]
    public FolderGetResult Result { get; set; }
}

/// <summary>
/// Wraps the folder array.
/// </summary>
public class FolderGetResult
{
    /// <summary>
    /// The JSON key is the singular "folder" even though the property is FoldersList. It is null
    /// when that key is missing.
    /// </summary>
    [JsonProperty("folder")]
    public List<FolderRecord> FoldersList { get; set; }
}

/// <summary>
/// The two can_not_change keys are read into RequestTemplateIsChangeable, the enum that
/// TemplateDetailResult.IsChangeable also uses. The IsNot property names follow those keys.
/// </summary>
public class FolderRecord
{
    /// <summary>
    /// フォルダーID
    /// </summary>
    [JsonProperty("folder_id")]
    public string FolderId { get; set; }
    
    /// <summary>
    /// フォルダー名
    /// </summary>
    [JsonProperty("folder_name")]
    public string FolderName { get; set; }

    /// <summary>
    /// 送信時にデフォルトで選択されているかどうか
    /// </summary>
    [JsonProperty("default_folder_flag_for_send")]
    public FolderState DefaultFolderFlagForSend { get; set; }

    /// <summary>
    /// 受信時にデフォルトで選択されているかどうか
    /// </summary>
    [JsonProperty("default_folder_flag_for_reception")]
    public FolderState DefaultFolderFlagForReception { get; set; }
    
    /// <summary>
    /// 送信時に変更できるかどうか
    /// </summary>
    [JsonProperty("can_not_change_flag_for_send")]
    public RequestTemplateIsChangeable IsNotChangeableForSend { get; set; }
    
    /// <summary>
    /// 受信時に変更できるかどうか
    /// </summary>
    [JsonProperty("can_not_change_flag_for_reception")]
    public RequestTemplateIsChangeable IsNotChangeableForReception { get; set; }
}
