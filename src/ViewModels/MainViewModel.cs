/*
 * Holds the shell's current page as an observable UserControl and swaps it when navigation
 * commands run, alongside the commands for the custom window buttons. The toolkit source
 * generators turn the [ObservableProperty] fields into change-notifying properties and the
 * [RelayCommand] methods into commands, such as NavigateToCommand. The constructor shows the
 * dashboard at once, so a dashboard is already current when the first navigation happens. The
 * window commands act on Application.Current.MainWindow.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DallaTor.Shell.Views;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;

namespace DallaTor.Shell.ViewModels;

public partial class MainViewModel : ObservableObject
{
    private readonly IServiceProvider _serviceProvider;

    /// <summary>
    /// The generated CurrentView property raises PropertyChanged on each assignment, which is how
    /// the displayed page changes.
    /// </summary>
    [ObservableProperty]
    private System.Windows.Controls.UserControl _currentView;

    public MainViewModel(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        // Сразу показываем Дашборд при входе
        var dashboardVm = _serviceProvider.GetRequiredService<DashboardViewModel>();
        // Setting the dashboard here lets the first NavigateTo call find a DashboardViewModel and
        // stop its timer.
        CurrentView = new DashboardView { DataContext = dashboardVm };
    }

    // Команда переключает View.
    [RelayCommand]
    private void NavigateTo(string viewName)
    {
        // Every navigation resolves the view model from the container and builds a fresh view.
        // Unknown names, and null, fall through to the dashboard.
        // The dashboard being left stops its timer, which would otherwise keep running.
        if (CurrentView?.DataContext is DashboardViewModel shownDashboard)
            shownDashboard.StopTimer();

        switch (viewName)
        {
            case "Dashboard":
                var dashboardVm = _serviceProvider.GetRequiredService<DashboardViewModel>();
                CurrentView = new DashboardView { DataContext = dashboardVm };
                break;
            case "AniCore":
                var aniCoreVm = _serviceProvider.GetRequiredService<AniCoreViewModel>();
                CurrentView = new AniCoreView { DataContext = aniCoreVm };
                break;
            case "AniVPN":
                var aniVpnVm = _serviceProvider.GetRequiredService<AniVPNViewModel>();
                CurrentView = new AniVPNView { DataContext = aniVpnVm };
                break;
            case "Profile":
                var profileVm = _serviceProvider.GetRequiredService<ProfileViewModel>();
                // Unlike the other pages, the profile page receives its view model through its
                // constructor instead of through DataContext.
                CurrentView = new ProfilePage(profileVm);
                break;
            default:
                var dashboard = _serviceProvider.GetRequiredService<DashboardViewModel>();
                CurrentView = new DashboardView { DataContext = dashboard };
                break;
        }
    }

    [ObservableProperty]
    private string _statusText = "Connected to CoreID";

    [ObservableProperty]
    private string _appVersion = "v0.0.1";

    // Команды для наших "кастомных" кнопок в окне
    [RelayCommand]
    private void CloseApp() => Application.Current.Shutdown();

    [RelayCommand]
    private void MinimizeApp() => Application.Current.MainWindow.WindowState = WindowState.Minimized;

    [RelayCommand]
    private void MaximizeApp()
    {
        var window = Application.Current.MainWindow;
        // This toggles the window: Maximized goes to Normal, and Normal or Minimized goes to
        // Maximized.
        window.WindowState = window.WindowState == WindowState.Maximized
            ? WindowState.Normal
            : WindowState.Maximized;
    }
}
