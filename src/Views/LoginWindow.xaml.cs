/*
 * Sign-in window code: it copies the typed credentials into the view model, awaits the login, then
 * shows the view model's status message. Clicking the register link opens the registration page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using DallaTor.Shell.ViewModels;

namespace DallaTor.Shell.Views;

public partial class LoginWindow : Window
{
    private readonly LoginViewModel _viewModel;

    public LoginWindow(LoginViewModel viewModel)
    {
        InitializeComponent();
        _viewModel = viewModel;
    }

    private async void SignIn_Click(object sender, RoutedEventArgs e)
    {
        _viewModel.Username = UsernameBox.Text;
        _viewModel.Password = PasswordBox.Password;
        
        await _viewModel.LoginAsync();
        StatusText.Text = _viewModel.StatusMessage;
    }

    private void OpenRegisterPage_Click(object sender, MouseButtonEventArgs e)
    {
        // With UseShellExecute set, the OS opens the URL in the default browser.
        Process.Start(new ProcessStartInfo
        {
            FileName = "https://portal.example/register.html",
            UseShellExecute = true
        });
    }
}
