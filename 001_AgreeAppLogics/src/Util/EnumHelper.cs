using System.ComponentModel;
using System.Reflection;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Enums;

namespace AgreeApp.Logics.Util;

/// <summary>
/// Reads Description attributes from enum members and converts enums to and from strings and ints.
/// It translates envelope signer status and sign type into the document-level enums. It also
/// expands a contract state group into its member states using a fixed table.
/// </summary>
public static class EnumHelper
{
    private static T? GetAttribute<T>(Enum? value) where T : Attribute
    {
        if (value == null)
        {
            return null;
        }

        // The value must be a single named member: a combined or undefined value has no field with
        // its ToString() name, so GetField returns null and the null-forgiving access throws.
        return value.GetType()
            .GetField(value.ToString())
            !.GetCustomAttribute(typeof(T), false) as T;
    }

    public static string? GetDescription(Enum? value)
    {
        // Returns null for a null value or a member without a DescriptionAttribute.
        return GetAttribute<DescriptionAttribute>(value)?.Description;
    }

    public static TEnum? TryParse<TEnum>(string raw) where TEnum : struct
    {
        // Only numeric strings naming a defined value succeed: "2" works when 2 is defined, while
        // a member name such as "Signed" fails int.TryParse and gives null.
        if (int.TryParse(raw, out var parseVal) && Enum.IsDefined(typeof(TEnum), parseVal))
        {
            Enum.TryParse(raw, out TEnum result);
            return result;
        }

        return null;
    }

    public static int EnumToInt<TValue>(this TValue value) where TValue : Enum
    {
        // The box-then-unbox cast succeeds only for enums whose underlying type is int, and other
        // underlying types throw InvalidCastException.
        return (int)(object)value;
    }

    /// <summary>
    /// Converting envelope status to document status
    /// </summary>
    /// <param name="envelopeSignerStatus"></param>
    /// <returns></returns>
    public static SignedStatus ConvertEnvelopeSignStatusToDocumentSignStatus(EnvelopeSignerStatus envelopeSignerStatus)
    {
        // Unopened and BeforeRequesting both map to Unopened. Any status not listed, including
        // values added later, falls through to WorkflowRejected.
        switch (envelopeSignerStatus)
        {
            case EnvelopeSignerStatus.Unopened:
            case EnvelopeSignerStatus.BeforeRequesting:
                {
                    return SignedStatus.Unopened;
                }
            case EnvelopeSignerStatus.Opened:
                {
                    return SignedStatus.OpenedButUnsigned;
                }
            case EnvelopeSignerStatus.Signed:
                {
                    return SignedStatus.Signed;
                }
            case EnvelopeSignerStatus.Rejected:
                {
                    return SignedStatus.EnvelopeSignRejected;
                }
            default:
                {
                    return SignedStatus.WorkflowRejected;
                }
        }
    }

    public static DocumentType ConvertEnumSignTypeToDocumentType(SignType? signType, IsManaged isManaged)
    {
        // Managed documents are always Self, whatever the sign type.
        if (isManaged == IsManaged.Yes)
        {
            return DocumentType.Self;
        }

        switch (signType)
        {
            case SignType.RealSeal:
                return DocumentType.RealSeal;

            case SignType.Contract:
            case SignType.FaceToFace:
                return DocumentType.ContractSeal;

            case SignType.MyNumber:
                return DocumentType.MyNumber;
        }

        // A null or unlisted sign type also gives ContractSeal.
        return DocumentType.ContractSeal;
    }

    public static DocumentGroupingType GetGrouppingType(EnvelopeSearch envelopeSearch)
    {
        // A search carrying any non-empty envelope id is grouped by envelope.
        if (!string.IsNullOrEmpty(envelopeSearch.EnvelopeId))
        {
            return DocumentGroupingType.Envelope;
        }

        return DocumentGroupingType.Document;
    }

    /// <summary>
    /// Callers receive this instance and the map's own lists, not copies, so adding to a returned
    /// list changes what later calls return.
    /// </summary>
    private static readonly List<ContractState> _emptyStateList = [];

    private static readonly Dictionary<ContractStateGroup, List<ContractState>> _contractStateMap = new()
    {
        { ContractStateGroup.ActionRequired, [ContractState.ApprovalRequired, ContractState.SignatureRequired] },
        { ContractStateGroup.WaitingForConfirmation, [ContractState.WaitingForApproval, ContractState.WaitingForSignature] },
        { ContractStateGroup.Expired, [ContractState.SignatureExpired] },
        { ContractStateGroup.End, [ContractState.SignatureDeclined, ContractState.ApprovalRejected, ContractState.Withdrawn, ContractState.WaitingForProcessing, ContractState.SignatureComplete] }
    };

    public static List<ContractState> MapToContractStateList(ContractStateGroup? stateGroup)
    {
        // A null group, or a group missing from the map, yields the shared empty list.
        return stateGroup.HasValue && _contractStateMap.TryGetValue(stateGroup.Value, out var contractStateList)
            ? contractStateList ?? _emptyStateList
            : _emptyStateList;
    }
}
