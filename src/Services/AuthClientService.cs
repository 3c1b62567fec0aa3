/*
 * Wraps the registration and login HTTP endpoints, and turns every outcome into a success flag and
 * a user-facing message instead of throwing. Both methods post a JSON body to a relative path on
 * the injected HttpClient, so that client needs a base address. A non-success status returns the
 * status name and the raw response body. Any exception inside the try becomes the
 * connection-failure message, and on success login also reads the body into AuthResponse.
 */
using System.Net.Http.Json;
using DallaTor.Shared.Models.Requests;
using DallaTor.Shared.Models.Responses;

namespace DallaTor.Shell.Services;

public class AuthClientService
{
    private readonly HttpClient _httpClient;

    public AuthClientService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<(bool Success, string Message)> RegisterAsync(string username, string email, string password, string displayName)
    {
        try
        {
            var request = new RegisterRequest
            {
                Username = username,
                Email = email,
                Password = password,
                DisplayName = displayName
            };

            var response = await _httpClient.PostAsJsonAsync("/api/v1/auth/register", request);

            if (response.IsSuccessStatusCode)
            {
                return (true, "Регистрация успешна!");
            }
            else
            {
                var errorContent = await response.Content.ReadAsStringAsync();
                // StatusCode prints as its enum name, so a 400 with body "taken" yields "Ошибка:
                // BadRequest. taken".
                return (false, $"Ошибка: {response.StatusCode}. {errorContent}");
            }
        }
        catch (Exception ex)
        {
            return (false, $"Не удалось подключиться к серверу: {ex.Message}");
        }
    }

    public async Task<(bool Success, string Message, AuthResponse? AuthData)> LoginAsync(string username, string password)
    {
        try
        {
            var request = new LoginRequest
            {
                Username = username,
                Password = password
            };

            var response = await _httpClient.PostAsJsonAsync("/api/v1/auth/login", request);

            if (response.IsSuccessStatusCode)
            {
                // AuthData can still be null when the body is JSON null, so callers should check
                // it even when Success is true.
                var authData = await response.Content.ReadFromJsonAsync<AuthResponse>();
                return (true, "Вход выполнен!", authData);
            }
            else
            {
                var errorContent = await response.Content.ReadAsStringAsync();
                return (false, $"Ошибка: {response.StatusCode}. {errorContent}", null);
            }
        }
        catch (Exception ex)
        {
            return (false, $"Не удалось подключиться к серверу: {ex.Message}", null);
        }
    }
}
