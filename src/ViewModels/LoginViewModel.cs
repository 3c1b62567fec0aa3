/*
 * Handles a login attempt. It checks the entered credentials, calls AuthClientService, and on
 * success stores the token, records the display name on App, shows MainWindow and closes the first
 * window in the application list. LoginAsync returns true only on that path.
 */
using System.Windows;
using DallaTor.Shell.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.DependencyInjection;
using System.Threading.Tasks;

namespace DallaTor.Shell.ViewModels
{
    public partial class LoginViewModel : ObservableObject
    {
        private readonly AuthClientService _authService;

        [ObservableProperty] private bool _isBusy;
        [ObservableProperty] private string _username = "";
        [ObservableProperty] private string _password = "";
        [ObservableProperty] private string _statusMessage = "";

        public LoginViewModel(AuthClientService authService)
        {
            _authService = authService;
        }

        public async Task<bool> LoginAsync()
        {
            // Ignores a second call while a request is in flight. IsBusy is set before the await
            // and cleared after it.
            if (IsBusy) return false;
            if (string.IsNullOrWhiteSpace(Username) || string.IsNullOrWhiteSpace(Password))
            {
                StatusMessage = "Введите логин и пароль.";
                return false;
            }

            IsBusy = true;
            StatusMessage = "Вход...";
            var (success, message, response) = await _authService.LoginAsync(Username, Password);
            IsBusy = false;
            // The service message replaces the in-progress text on both success and failure.
            StatusMessage = message;

            if (success && response != null)
            {
                // Save token, then navigate to MainWindow
                App.ServiceProvider.GetRequiredService<TokenStorage>().SaveToken(response.Token);
                // This must be set before any DashboardViewModel is created, because that class
                // reads the value only once, in a field initializer.
                App.CurrentUserDisplayName = response.DisplayName;
                App.ServiceProvider.GetRequiredService<Views.MainWindow>().Show();
                // MainWindow is shown before this window closes, so at least one window stays open
                // throughout.
                Application.Current.Windows[0]?.Close(); // close login window
                return true;
            }
            return false;
        }
    }
}
