namespace DallaTor.Shared.Models.Responses;

/// <summary>
/// Token and display name returned on sign-in; both default to empty.
/// </summary>
public class AuthResponse
{
    public string Token { get; set; } = string.Empty;
    public string DisplayName { get; set; } = string.Empty;
}
