/*
 * Exposes the signed-in user's profile fields for binding and handles logout. Only the display
 * name comes from shared App state. The other fields get fixed values or values worked out from
 * the clock when the view model is built. Logout clears the stored token and the shared name, then
 * shows a login window taken from the container before closing a window.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DallaTor.Shell.Services;
using DallaTor.Shell.Views;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DallaTor.Shell.ViewModels;

public partial class ProfileViewModel : ObservableObject
{
    private readonly TokenStorage _tokenStorage;

    [ObservableProperty]
    private string _displayName;

    [ObservableProperty]
    private string _username;

    [ObservableProperty]
    private string _email;

    [ObservableProperty]
    private string _createdAt;

    [ObservableProperty]
    private string _lastLogin;

    [ObservableProperty]
    private string _tier;

    [ObservableProperty]
    private int _devices;

    [ObservableProperty]
    private int _installCount;

    public ProfileViewModel(TokenStorage tokenStorage)
    {
        // Falls back to "Пользователь" when no user name has been stored on App.
        _displayName = App.CurrentUserDisplayName ?? "Пользователь";
        _username = "user";
        _email = "user@example.com";
        // The creation date is seven days before construction, so a build on 10.05 shows 03.05.
        _createdAt = DateTime.Now.AddDays(-7).ToString("dd.MM.yyyy");
        _lastLogin = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
        _tier = "Free";
        _devices = 1;
        _tokenStorage = tokenStorage;
    }

    [RelayCommand]
    private void Logout()
    {
        _tokenStorage.ClearToken();
        App.CurrentUserDisplayName = null;

        // Открываем окно входа
        var loginWindow = App.ServiceProvider.GetRequiredService<LoginWindow>();
        // The login window is shown before anything closes, so another window is already open when
        // the current one is closed.
        loginWindow.Show();

        // Закрываем главное окно
        System.Windows.Application.Current.Windows[0]?.Close();
    }
}
