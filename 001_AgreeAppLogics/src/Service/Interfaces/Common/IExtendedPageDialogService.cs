/*
 * Shows alert and text-prompt dialogs; the alert returns a bool choice and the prompt returns a
 * string.
 */
using Microsoft.Maui;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Interfaces.Common
{
    public interface IExtendedPageDialogService
    {
        Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton);

        /// <summary>
        /// Defaults: OK and Cancel labels, no password masking, a null placeholder, maxLength -1, a
        /// null keyboard and an empty initial value.
        /// </summary>
        Task<string> DisplayPromptAsync(string title, string message, string accept = "OK", string cancel = "Cancel", bool isPassword = false, string placeholder = null, int maxLength = -1, Keyboard keyboard = null, string initialValue = "");
    }
}
