/*
 * Opens the signature pad with Prism parameters and reports its shown MAUI Page and whether it is
 * alive.
 */
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Prism.Navigation;

namespace AgreeApp.Logics.Service.Interfaces.SignaturePad
{
  public interface ISignaturePadService
  {
    Task Open(NavigationParameters parameters);
    Page GetShowingPage();
    bool IsSignaturePadAlive();
  }
}
