using System.Windows;
using DallaTor.Shell.Services;
using DallaTor.Shell.ViewModels;
using DallaTor.Shell.Views;
using Microsoft.Extensions.DependencyInjection;

namespace DallaTor.Shell;

public partial class App : Application
{
    public static IServiceProvider ServiceProvider { get; private set; } = null!;

    /// <summary>
    /// Set on sign-in and cleared on logout.
    /// </summary>
    public static string? CurrentUserDisplayName { get; set; }

    /// <summary>
    /// Windows and view models are transient: a closed WPF window can't be shown again, so each
    /// sign-in and logout gets new ones.
    /// </summary>
    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);

        var apiUrl = Environment.GetEnvironmentVariable("DALLATOR_API_URL") ?? "http://localhost:5080/";
        var services = new ServiceCollection();
        services.AddSingleton(new HttpClient { BaseAddress = new Uri(apiUrl) });
        services.AddSingleton<AuthClientService>();
        services.AddSingleton<TokenStorage>();
        services.AddSingleton<WingetService>();
        services.AddSingleton<SystemInfoService>();

        services.AddTransient<LoginViewModel>();
        services.AddTransient<MainViewModel>();
        services.AddTransient<DashboardViewModel>();
        services.AddTransient<AniCoreViewModel>();
        services.AddTransient<AniVPNViewModel>();
        services.AddTransient<ProfileViewModel>();
        services.AddTransient<SetupViewModel>();
        services.AddTransient<TestViewModel>();
        services.AddTransient<LoginWindow>();
        services.AddTransient<MainWindow>();

        ServiceProvider = services.BuildServiceProvider();
        ServiceProvider.GetRequiredService<LoginWindow>().Show();
    }
}
