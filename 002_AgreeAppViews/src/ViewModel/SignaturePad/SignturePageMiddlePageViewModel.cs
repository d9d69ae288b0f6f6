using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Navigation;
using NavigationMode = Prism.Navigation.NavigationMode;

namespace AgreeApp.Views.ViewModel.SignaturePad
{
    /// <summary>
    /// Opens the signature pad with the parameters this page was given. Coming back here (the pad
    /// closed only itself) goes on back to the screen below with what the pad returned.
    /// </summary>
    public class SignturePageMiddlePageViewModel : ViewModelBase
    {
        private readonly INavigationService _navigationService;
        private readonly ISignaturePadService _signaturePadService;

        public SignturePageMiddlePageViewModel(INavigationService navigationService, ISignaturePadService signaturePadService)
        {
            _navigationService = navigationService;
            _signaturePadService = signaturePadService;
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            if (parameters.GetValue<NavigationMode>(KnownNavigationParameters.NavigationMode) == NavigationMode.Back)
            {
                await _navigationService.GoBackAsync(parameters);
                return;
            }

            if (_signaturePadService.IsSignaturePadAlive())
                return;
            var padParameters = new NavigationParameters();
            foreach (var key in parameters.Keys.Where(x => x != KnownNavigationParameters.NavigationMode))
                padParameters.Add(key, parameters[key]);
            await _signaturePadService.Open(padParameters);
        }
    }
}
