using System;
using AgreeApp.Logics.Enums;
using Microsoft.Maui.Graphics;

namespace AgreeApp.Views.Model.Envelopes
{
    /// <summary>
    /// One signer of a document or envelope (DetailListSignersInfoModel.ListSignersInfo), built from
    /// /sp/document/status or /sp/envelope/status.
    /// </summary>
    public class SignerInfoModel
    {
        private static readonly Color[] SignerColors =
        {
            Styles.Colors.Signer1stColorSkyBlue, Styles.Colors.Signer2ndColorLightRed, Styles.Colors.Signer3rdColorAqua,
            Styles.Colors.Signer4thColorLightGreen, Styles.Colors.Signer5thColorBrown, Styles.Colors.Signer6thColorOrange,
            Styles.Colors.Signer7thColorPurple, Styles.Colors.Signer8thColorGrass, Styles.Colors.Signer9thColorLightPurple,
            Styles.Colors.Signer10thColorGray,
        };

        public string OrderNo { get; set; }

        /// <summary>
        /// The envelope signer id (signer_id of the document API).
        /// </summary>
        public string SignerId { get; set; }

        public string UserId { get; set; }

        /// <summary>
        /// envelope_sign_token / document_token; only the signer itself and the sender receive it.
        /// </summary>
        public string SignToken { get; set; }

        public string Name { get; set; }

        public string OrganizeName { get; set; }

        public string Email { get; set; }

        public SignedStatus SignedStatus { get; set; }

        public SignType? SignTypeForEnvelope { get; set; }

        public string AccessCode { get; set; }

        public ChangeSignerPermission IsSignerChange { get; set; }

        public IsPayment PaymentType { get; set; }

        public DateTime? SignedDateDisplay { get; set; }

        public bool IsVisibleLineSeparator { get; set; }

        public int OrderNumber => int.TryParse(OrderNo, out var order) ? order : 0;

        /// <summary>
        /// Ten base colours by order; orders past ten start the cycle again.
        /// </summary>
        public Color CorrespondentSignerColor => OrderNumber <= 0 ? Colors.Transparent : SignerColors[(OrderNumber - 1) % SignerColors.Length];

        public string IconStatus => SignedStatus switch
        {
            SignedStatus.Signed => "signed",
            SignedStatus.EnvelopeSignRejected or SignedStatus.WorkflowRejected => "workflow_reject",
            _ => "waiting",
        };

        public string SignedDateStatus => (SignedDateDisplay?.ToString("yyyy/MM/dd HH:mm ") ?? string.Empty) + SignedStatusDisplay;

        public string SignedStatusDisplay => SignedStatus switch
        {
            SignedStatus.Signed => AppResources.signed,
            SignedStatus.Unopened => AppResources.unsigned,
            SignedStatus.EnvelopeSignRejected or SignedStatus.WorkflowRejected => AppResources.ApprovalStatus_Rejected,
            _ => AppResources.signingInProgress,
        };
    }
}
