using AgreeApp.Logics.ApiDefinitions.MyNumber;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Interfaces.MyNumber
{
    /// <summary>
    /// RegistrationReady and Registration each have their own request and Dto types, and neither
    /// takes a ParallelInfo or a RetryMode. Their parameter names differ, which matters only to
    /// callers using named arguments.
    /// </summary>
    public interface IMyNumberService
    {
        /// <summary>
        /// This is a generic method designed to facilitate the call to the Registration Ready operation.
        /// </summary>
        /// <param name="registrationReadyRequest">A MyNumberRegistrationReadyRequest contains the required data for the Registration Ready operation.</param>
        /// <param name="cancellationToken">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a MyNumberRegistrationReadyDto containing the Registration Ready operation data.</returns>
        public Task<MyNumberRegistrationReadyDto> RegistrationReady(MyNumberRegistrationReadyRequest registrationReadyRequest, CancellationToken cancellationToken);

        /// <summary>
        /// This is a generic method designed to facilitate the call to the Registration operation.
        /// </summary>
        /// <param name="registrationResquest">A MyNumberRegistrationRequest contains the required data for the Registration operation.</param>
        /// <param name="cancellationToken">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a MyNumberRegistrationDto containing the Registration operation data.</returns>
        public Task<MyNumberRegistrationDto> Registration(MyNumberRegistrationRequest registrationResquest, CancellationToken cancellationToken);
    }
}
