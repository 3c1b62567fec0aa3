namespace DallaTor.Shared.Models.Requests;

/// <summary>
/// Sign-up payload; every field starts empty rather than null.
/// </summary>
public class RegisterRequest
{
    public string Username { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
    public string Password { get; set; } = string.Empty;
    public string DisplayName { get; set; } = string.Empty;
}
