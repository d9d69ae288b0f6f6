/*
 * Holds session-wide user, plan, search, time zone and display state in one process-wide object
 * reached through the static Instance field. LogService reads IsLoggedIn and UserId from it when
 * building Crashlytics keys. Reset swaps in a fresh object instead of clearing fields, so every
 * property returns to its default at once. Any code still holding the old object keeps seeing the
 * old values.
 */
using AgreeApp.Logics.ApiDefinitions.Share;
using AgreeApp.Logics.Enums;

namespace AgreeApp.Logics.Util;

public class MemoryStorage
{
    public void Reset()
    {
        Instance = new MemoryStorage();
    }

    public string? UserId { get; set; } = null;

    /// <summary>
    /// ログインしたユーザ名。
    /// </summary>
    public string? UserName { get; set; }

    public IsDeletableAccount IsDeletableAccount { get; set; }

    /// <summary>
    /// 書類一覧検索条件の状態
    /// </summary>
    public DocumentState? DocumentSearchStatus { get; set; }

    /// <summary>
    /// 書類一覧検索：CONTRACT_APPLY_213用 書類一覧検索条件の状態
    /// </summary>
    public ContractStateGroup? DocumentSearchStatusContract { get; set; } = null;

    /// <summary>
    /// 書類一覧検索条件の期間
    /// </summary>
    public DocumentSearchPeriod DisplayPeriod { get; set; }

    public IsInpersonSignature? IsInpersonSignature { get; set; } = null;

    public string? PlanId { get; set; } = null;

    public string? PlanName { get; set; } = null;

    public List<string>? SearchHistoryList { get; set; } = null;

    public ISearchRequest? LastDocumentSearchRequest { get; set; } = null;

    public string? AllDocsPageCurrentDisplayMode { get; set; }

    public string? PinCode { get; set; } = null;

    public string? LastPromotionUrl { get; set; } = null;

    public string? Timezone { get; set; }

    public TimeZoneInfo? TimeZoneSource { get; set; }

    public TimeZoneInfo? TimeZoneDestination { get; set; }

    public bool IsLoggedIn { get; set; }

    public TypeLogin TypeLogin { get; set; }

    public bool NeedSyncDocument { get; set; } = false;

    public VersionDisplayMode DocumentVersionDisplayMode { get; set; }

    /// <summary>
    /// Not readonly, because Reset assigns a new object here.
    /// </summary>
    public static MemoryStorage Instance = new();
}
