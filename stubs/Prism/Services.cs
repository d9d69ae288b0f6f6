// Stand-in for Prism.Services.IPageDialogService (Prism.Maui 9): alerts and action sheets are answered by the host through PageDialogHost.
namespace Prism.Services
{
	public interface IPageDialogService
	{
		Task DisplayAlertAsync(string title, string message, string cancelButton);
		Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton);
		Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons);
	}

	public enum DialogKind { Alert, ActionSheet }

	/// <summary>What is shown: Buttons lists the choices in screen order (accept/destroy, others, cancel; nulls left out).</summary>
	public sealed record DialogRequest(DialogKind Kind, string Title, string Message, string Accept, string Cancel, string Destroy, IReadOnlyList<string> Buttons);

	/// <summary>The host sets <see cref="Show"/>; it completes with the text of the chosen button (null = dismissed).
	/// Unset, every dialog completes at once with its cancel button.</summary>
	public static class PageDialogHost
	{
		public static Func<DialogRequest, Task<string>> Show { get; set; }

		public static Task<string> ShowAsync(DialogRequest request) => Show?.Invoke(request) ?? Task.FromResult(request.Cancel);
	}

	sealed class PageDialogService : IPageDialogService
	{
		static IReadOnlyList<string> Buttons(params string[] buttons) => buttons.Where(b => b != null).ToList();

		public Task DisplayAlertAsync(string title, string message, string cancelButton) =>
			PageDialogHost.ShowAsync(new(DialogKind.Alert, title, message, null, cancelButton, null, Buttons(cancelButton)));

		public async Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton) =>
			await PageDialogHost.ShowAsync(new(DialogKind.Alert, title, message, acceptButton, cancelButton, null,
				Buttons(acceptButton, cancelButton))) is { } answer && answer == acceptButton;

		public Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons) =>
			PageDialogHost.ShowAsync(new(DialogKind.ActionSheet, title, null, null, cancelButton, destroyButton,
				Buttons([destroyButton, .. otherButtons ?? [], cancelButton])));
	}
}
