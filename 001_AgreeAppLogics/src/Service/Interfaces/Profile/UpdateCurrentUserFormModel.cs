namespace AgreeApp.Logics.Service.Interfaces.Profile;

/// <summary>
/// The signed-in user's e-mail; its name is the secure-storage key of the login e-mail.
/// </summary>
public class UpdateCurrentUserFormModel
{
    public string Email { get; set; }
}
