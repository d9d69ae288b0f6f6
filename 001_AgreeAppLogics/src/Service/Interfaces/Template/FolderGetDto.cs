/*
 * Wraps a folder reply. DtoBase takes the status fields, and Result stays null when the reply is
 * missing.
 */
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Template
{
    public class FolderGetDto : DtoBase
    {
        /// <summary>
        /// Passes on the folder reply's result.
        /// </summary>
        public FolderGetDto(FolderGetResponse response) : base(response)
        {
            Result = response?.Result;
        }

        public FolderGetResult Result { get; set; }
    }
}
