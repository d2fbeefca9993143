namespace xLogic.Security;

/// <summary>
/// The user profile the USW single sign-on server answers from its userinfo address.
/// </summary>
public class ProfileRequest
{
    public string Username { get; set; } = string.Empty;
    public string NationalId { get; set; } = string.Empty;
    public string FirstName { get; set; } = string.Empty;
    public string LastName { get; set; } = string.Empty;
    public string Mobile { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
}
