/*
 * Shows a fixed list of winget packages and installs them one at a time, collecting progress text
 * into LogText. IsInstalling blocks a second run and is reset in finally, even when an install
 * throws. Installer output arrives through a callback and is sent to the UI thread before it is
 * appended. Each app's Status moves from Installing to Installed as the loop goes on.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DallaTor.Shell.Services;
using DallaTor.Shell.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Linq;
using System.Windows;

namespace DallaTor.Shell.ViewModels;

public partial class SetupViewModel : ObservableObject
{
    private readonly WingetService _wingetService;

    public ObservableCollection<AppItem> Apps { get; } = new();

    [ObservableProperty]
    private string _logText = string.Empty;

    [ObservableProperty]
    private bool _isInstalling;

    public SetupViewModel(WingetService wingetService)
    {
        _wingetService = wingetService;
        LoadDefaultApps();
    }

    private void LoadDefaultApps()
    {
        var defaults = new[]
        {
            new { Name = "Discord", Id = "Discord.Discord" },
            new { Name = "Steam", Id = "Valve.Steam" },
            new { Name = "Google Chrome", Id = "Google.Chrome" },
            new { Name = "Telegram", Id = "Telegram.TelegramDesktop" },
            new { Name = "OBS Studio", Id = "OBSProject.OBSStudio" },
            new { Name = "VS Code", Id = "Microsoft.VisualStudioCode" },
            new { Name = "Spotify", Id = "Spotify.Spotify" },
            new { Name = "7-Zip", Id = "7zip.7zip" }
        };

        foreach (var app in defaults)
        {
            // WingetId is the winget package identifier that is passed to InstallPackageAsync.
            Apps.Add(new AppItem { Name = app.Name, WingetId = app.Id });
        }
    }

    [RelayCommand]
    private async Task InstallAllAsync()
    {
        // Ignores a repeat call while a run is still in progress, because the method awaits
        // between apps.
        if (IsInstalling) return;

        IsInstalling = true;
        LogText = string.Empty;

        try
        {
            // Iterates a snapshot, so changes to Apps during the awaits cannot break the loop.
            foreach (var app in Apps.ToList())
            {
                app.Status = "Installing";
                AppendLog($"▶ Устанавливаем {app.Name} ({app.WingetId})...");

                await _wingetService.InstallPackageAsync(app.WingetId, message =>
                {
                    // The callback may run off the UI thread, and Invoke marshals the LogText
                    // update back onto it.
                    Application.Current.Dispatcher.Invoke(() => AppendLog(message));
                });

                // This is reached only after InstallPackageAsync completes without throwing. An
                // exception skips the remaining apps and leaves this one at Installing.
                app.Status = "Installed";
                AppendLog($"✔ {app.Name} завершён.\n");
            }

            AppendLog("✅ Все программы установлены.");
        }
        finally
        {
            IsInstalling = false;
        }
    }

    private void AppendLog(string text)
    {
        // Each call adds one line that ends in a newline, so the messages stack in order.
        LogText += text + Environment.NewLine;
    }
}
