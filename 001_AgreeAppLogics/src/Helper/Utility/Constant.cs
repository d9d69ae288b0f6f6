/*
 * Shared constants: radio option numbers, file extensions and separators, a date format, JSON date
 * templates with matching regex patterns, a special-character set, and three arrays. The arrays
 * sort SignerGroupOperationResult values into accepted, rejected and signed groups.
 */
using AgreeApp.Logics.Enums;

namespace AgreeApp.Logics.Helper.Utility;

public static class Constant
{
    public const int FIRST_RADIO_BUTTON_OPTION = 1;
    public const int SECOND_RADIO_BUTTON_OPTION = 2;

    public const string HTML = "html";
    public const string XLSX = "xlsx";
    public const string FORWARD_SLASH_LOWER_CASE_M = "/m";
    public const string SEMI_COLON = ";";
    /// <summary>
    /// Eight digits, year then month then day, the same layout that the three capture groups of
    /// SPECIFIED_DATE_SERIALIZATION_CUSTOM_RELACE expect.
    /// </summary>
    public const string DATE_FORMAT = "yyyyMMdd";
    public const string SPECIFIED_DATE_SERIALIZATION_ADDED = @"{ ""$date"": ""{0}"" }";
    public const string SPECIFIED_DATE_TIME_SERIALIZATION_ADDED = @"{ ""$date-time"": ""{0}"" }";
    public const string SPECIFIED_DATE_SERIALIZATION_REMOVED = @"""\$date·{[^""]*}""";
    public const string SPECIFIED_DATE_SERIALIZATION_REMOVED_WITHOUT_QUOTA = @"\$date·{[^""]*}";
    public const string SPECIFIED_DATE_TIME_SERIALIZATION_REMOVED = @"\$date-time·{[^""]*}";
    /// <summary>
    /// Captures fourteen digits as one four-digit group followed by five two-digit groups; for
    /// 12345678901234 the groups are 1234, 56, 78, 90, 12 and 34.
    /// </summary>
    public const string SPECIFIED_DATE_OR_TIME_SERIALIZATION_CUSTOM_RELACE = @"{ ""\$date-time"": ""(\d{4})(\d{2})(\d{2})(\d{2})(\d{2})(\d{2})"" }";
    public const string SPECIFIED_DATE_SERIALIZATION_CUSTOM_RELACE = @"{ ""\$date"": ""(\d{4})(\d{2})(\d{2})"" }";
    /// <summary>
    /// Differs from the SHORT form only by the space after the colon.
    /// </summary>
    public const string JSON_TO_LIST_STRING_LONG = @"{"""" : {0}}";
    public const string JSON_TO_LIST_STRING_SHORT = @"{"""" :{0}}";
    public const string Empty = "";
    public const string STAPLING_ENVELOPE = "知立_封筒";


    /// <summary>
    /// readonly fixes only the array reference; its eight elements can still be overwritten, and
    /// every reader would see that change.
    /// </summary>
    public static readonly string[] SpecialCharacter = ["/", "\\", ":", "*", "?", "\"", "<", ">"];

    /// <summary>
    /// Fourteen results count as accepted. Membership comes from this list, not from the name, so
    /// Accepted_Rejected counts as accepted here, not rejected.
    /// </summary>
    public static readonly SignerGroupOperationResult[] SignerAcceptedOperationResults =
        [
        SignerGroupOperationResult.Accepted,
        SignerGroupOperationResult.Accepted_TemporarilyAccepted,
        SignerGroupOperationResult.Accepted_Rejected,
        SignerGroupOperationResult.Accepted_Unopened,
        SignerGroupOperationResult.Accepted_Unviewed,
        SignerGroupOperationResult.BeforeRequesting,
        SignerGroupOperationResult.ChangeSigner_CK,
        SignerGroupOperationResult.ChangeSigner_WF,
        SignerGroupOperationResult.ChangeSigner_CB,
        SignerGroupOperationResult.Reserved18,
        SignerGroupOperationResult.Reserved19,
        SignerGroupOperationResult.Reserved20,
        SignerGroupOperationResult.Reserved21,
        SignerGroupOperationResult.Reserved22,
        ];

    /// <summary>
    /// Six results count as rejected.
    /// </summary>
    public static readonly SignerGroupOperationResult[] SignerRejectedOperationResults =
        [
        SignerGroupOperationResult.Rejected,
        SignerGroupOperationResult.Rejected_Unopened,
        SignerGroupOperationResult.Rejected_Unviewed,
        SignerGroupOperationResult.Reserved43,
        SignerGroupOperationResult.Reserved44,
        SignerGroupOperationResult.Reserved45,
        ];

    /// <summary>
    /// Six results count as signed; a value in none of the three arrays belongs to no group.
    /// </summary>
    public static readonly SignerGroupOperationResult[] SignerSignedOperationResults =
    [
        SignerGroupOperationResult.Signed,
        SignerGroupOperationResult.Reserved62,
        SignerGroupOperationResult.Reserved63,
        SignerGroupOperationResult.Reserved64,
        SignerGroupOperationResult.Reserved66,
        SignerGroupOperationResult.Reserved67
    ];
}
