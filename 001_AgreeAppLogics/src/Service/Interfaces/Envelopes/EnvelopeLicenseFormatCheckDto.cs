/*
 * Turns a license-format-check response into a DTO by copying the check outcome, error count and
 * limit flag from the response's result.
 */
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Envelopes
{
    public class EnvelopeLicenseFormatCheckDto : DtoBase
    {
        public EnvelopeLicenseFormatCheckDto(EnvelopeLicenseFormatCheckResponse response) : base(response)
        {
            IsDriverLicenseCheckedOk = response?.Result?.IsOk;
            // With no response or result, the count falls back to -1 rather than 0, while both
            // flag properties are left null.
            ErrorCount = response?.Result?.ErrorCount ?? -1;
            IsDriverLicenseCheckLimitOver = response?.Result?.IsLimitOver;
        }

        public Enums.IsDriverLicenseChecked? IsDriverLicenseCheckedOk { get; set; }
        public int ErrorCount { get; set; }
        public Enums.IsDriverLicenseCheckLimitOver? IsDriverLicenseCheckLimitOver { get; set; }
    }
}
