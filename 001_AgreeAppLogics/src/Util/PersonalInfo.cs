namespace AgreeApp.Logics.Util;

/// <summary>
/// Card holder's details read from the individual-number card.
/// </summary>
public class PersonalInfo
{
    public string FullName { get; set; }

    public string Sex { get; set; }

    public string DateOfBirth { get; set; }

    public string Address { get; set; }
}
