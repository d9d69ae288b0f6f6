/*
 * Wraps an approver user reply. DtoBase takes the status fields, and Result is null when the reply
 * or its result is missing.
 */
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Template
{
    public class ApproverUserDto : DtoBase
    {
        /// <summary>
        /// Passes on the approver reply's result.
        /// </summary>
        public ApproverUserDto(ApproverUserResponse response) : base(response)
        {
            Result = response?.Result;
        }

        public ApproverUserResult Result { get; set; }
    }
}
