/*
 * Closes the signature pad through Prism navigation, passing parameters; countBackPage is 1 when
 * omitted.
 */
using System.Threading.Tasks;
using Prism.Navigation;

namespace AgreeApp.Logics.Service.Interfaces.SignaturePad
{
  public interface ISignaturePadCloseableService
  {
    Task Close(NavigationParameters parameters, int countBackPage = 1);
  }
}
