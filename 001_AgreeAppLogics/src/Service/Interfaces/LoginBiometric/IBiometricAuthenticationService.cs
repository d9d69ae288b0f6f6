/*
 * Biometric checks and authentication: queries for support, availability and biometric type, plus
 * an Authenticate call that returns one of six results. Authenticate takes an Android title and
 * description, a Touch ID description and a cancel label.
 */
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Interfaces.LoginBiometric
{
    public enum BiometricAuthenticationResult
    {
        OK,
        NG,
        Cancel,
        NotEnrolled,
        Lockout,
        AuthenticationFailed,
    }

    public enum BiometricType
    {
        None,
        SystemPreferred,
        FaceId,
        TouchId,
    }

    public interface IBiometricAuthenticationService
    {
        bool IsSupported();

        bool IsAvailable();

        BiometricType GetBiometricType();

        Task<BiometricAuthenticationResult> Authenticate(string androidTitle, string androidDescription, string touchIdDescription, string cancel);
    }
}
