using System.Net;
using System.Net.Sockets;
using DallaTor.Shell.Services;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace DallaTor.Shell.Tests;

public class AuthClientServiceTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly AuthClientService _auth;

    /// <summary>
    /// One server factory is shared by every test in this class, so each test uses its own
    /// usernames.
    /// </summary>
    public AuthClientServiceTests(WebApplicationFactory<Program> server)
    {
        _auth = new AuthClientService(server.CreateClient());
    }

    [Fact]
    public async Task RegisteredUserSignsInWithTokenAndDisplayName()
    {
        var registered = await _auth.RegisterAsync("anna", "anna@example.com", "secret", "Anna");
        var (success, _, authData) = await _auth.LoginAsync("anna", "secret");

        Assert.True(registered.Success, registered.Message);
        Assert.True(success);
        Assert.False(string.IsNullOrEmpty(authData!.Token));
        Assert.Equal("Anna", authData.DisplayName);
    }

    [Fact]
    public async Task RefusalsCarryTheServerStatusAndText()
    {
        // Result ignored; the account only has to exist for the refusals below.
        await _auth.RegisterAsync("boris", "boris@example.com", "secret", "Boris");

        var wrongPassword = await _auth.LoginAsync("boris", "wrong");
        var taken = await _auth.RegisterAsync("boris", "other@example.com", "secret", "Other");

        Assert.False(wrongPassword.Success);
        Assert.Null(wrongPassword.AuthData);
        // Refusal messages carry the HTTP status name as well as the server's text.
        Assert.Contains("Unauthorized", wrongPassword.Message);
        Assert.False(taken.Success);
        Assert.Contains("Conflict", taken.Message);
        Assert.Contains("Username is already taken.", taken.Message);
    }

    [Fact]
    public async Task NoServerGivesTheConnectionMessage()
    {
        // Port 0 lets the OS choose a free port; stopping the listener leaves it closed, so
        // connecting fails.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var auth = new AuthClientService(new HttpClient { BaseAddress = new Uri($"http://localhost:{port}/") });

        var (success, message, _) = await auth.LoginAsync("anna", "secret");

        Assert.False(success);
        // Only the fixed start of the connection-failure message is checked.
        Assert.StartsWith("Не удалось подключиться к серверу", message);
    }

    [Fact]
    public void TokenIsSavedThenCleared()
    {
        // Same path TokenStorage uses, so this test overwrites and deletes the real token file.
        var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DallaTor", "token");
        var storage = new TokenStorage();

        storage.SaveToken("abc123");
        Assert.Equal("abc123", File.ReadAllText(path));

        storage.ClearToken();
        Assert.False(File.Exists(path));
    }
}
