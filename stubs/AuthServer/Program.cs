// Stand-in for the CoreID auth server, so the shell can register and sign in without it. Users
// live in memory and are gone when it stops. Start:
//   dotnet run --project stubs/AuthServer --urls http://127.0.0.1:5080
using System.Collections.Concurrent;
using System.Security.Cryptography;
using DallaTor.Shared.Models.Requests;
using DallaTor.Shared.Models.Responses;

var app = WebApplication.CreateBuilder(args).Build();
var users = new ConcurrentDictionary<string, RegisterRequest>();

app.MapPost("/api/v1/auth/register", (RegisterRequest request) =>
{
    if (string.IsNullOrEmpty(request.Username) || string.IsNullOrEmpty(request.Password))
        return Results.Text("Username and password are required.", statusCode: StatusCodes.Status400BadRequest);

    return users.TryAdd(request.Username, request)
        ? Results.Ok()
        : Results.Text("Username is already taken.", statusCode: StatusCodes.Status409Conflict);
});

app.MapPost("/api/v1/auth/login", (LoginRequest request) =>
    users.TryGetValue(request.Username, out var user) && user.Password == request.Password
        ? Results.Ok(new AuthResponse
        {
            Token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)),
            DisplayName = user.DisplayName
        })
        : Results.Unauthorized());

app.Run();
