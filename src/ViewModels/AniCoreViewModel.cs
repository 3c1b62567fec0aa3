/*
 * Holds a fixed catalog of apps and categories, shows the apps whose names match the search text,
 * and installs that visible list one by one through the winget service. The constructor fills both
 * collections before filtering, so FilteredApps is populated from the start. Editing the search
 * text or picking a category rebuilds FilteredApps from AllApps. Installing walks a snapshot of
 * FilteredApps, updating each app's Status and appending service output to LogText, while
 * IsInstalling blocks a second run.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using System.Linq;
using DallaTor.Shell.Services;
using DallaTor.Shell.Models;
using System.Windows.Threading;

namespace DallaTor.Shell.ViewModels;

public partial class AniCoreViewModel : ObservableObject
{
    private readonly WingetService _wingetService;

    [ObservableProperty] private string _searchText = string.Empty;
    [ObservableProperty] private string _logText = string.Empty;
    [ObservableProperty] private bool _isInstalling;
    [ObservableProperty] private string _statusText = string.Empty;

    public ObservableCollection<CategoryItem> Categories { get; }
        = new ObservableCollection<CategoryItem>();

    public ObservableCollection<AppItem> AllApps { get; }
        = new ObservableCollection<AppItem>();

    public ObservableCollection<AppItem> FilteredApps { get; }
        = new ObservableCollection<AppItem>();

    /// <summary>
    /// Categories and apps must be loaded before ApplyFilters runs, or the first filtered list
    /// would be empty.
    /// </summary>
    public AniCoreViewModel(WingetService wingetService)
    {
        _wingetService = wingetService;

        LoadCategories();
        LoadDefaultApps();
        ApplyFilters();
    }

    private void LoadCategories()
    {
        Categories.Clear();

        // Gaming starts selected so that one category is selected when the view opens.
        Categories.Add(new CategoryItem { Name = "Gaming", IsSelected = true });
        Categories.Add(new CategoryItem { Name = "Work" });
        Categories.Add(new CategoryItem { Name = "Streaming" });
        Categories.Add(new CategoryItem { Name = "Minimal" });
    }

    private void LoadDefaultApps()
    {
        AllApps.Clear();

        AllApps.Add(new AppItem { Name = "Discord", WingetId = "Discord.Discord", Status = "Ready", Description = "Voice, Video & Text Chat" });
        AllApps.Add(new AppItem { Name = "Steam", WingetId = "Valve.Steam", Status = "Ready", Description = "Game Platform" });
        AllApps.Add(new AppItem { Name = "Google Chrome", WingetId = "Google.Chrome", Status = "Ready", Description = "Web Browser" });
        AllApps.Add(new AppItem { Name = "Telegram", WingetId = "Telegram.TelegramDesktop", Status = "Ready", Description = "Messenger" });
        AllApps.Add(new AppItem { Name = "OBS Studio", WingetId = "OBSProject.OBSStudio", Status = "Ready", Description = "Streaming Software" });
        AllApps.Add(new AppItem { Name = "VS Code", WingetId = "Microsoft.VisualStudioCode", Status = "Ready", Description = "Code Editor" });
        AllApps.Add(new AppItem { Name = "Spotify", WingetId = "Spotify.Spotify", Status = "Ready", Description = "Music Streaming" });
        AllApps.Add(new AppItem { Name = "7-Zip", WingetId = "7zip.7zip", Status = "Ready", Description = "File Archiver" });
    }

    [RelayCommand]
    private void SelectCategory(CategoryItem selected)
    {
        // Only the passed item ends up selected; if it is not in Categories, every category ends
        // up deselected.
        foreach (var c in Categories)
            c.IsSelected = (c == selected);

        ApplyFilters();
    }

    /// <summary>
    /// The generated SearchText setter calls this on each change, so the list refilters as the user
    /// types.
    /// </summary>
    partial void OnSearchTextChanged(string value)
    {
        ApplyFilters();
    }

    private void ApplyFilters()
    {
        // The same collection instance is cleared and refilled, so bindings to FilteredApps keep
        // working.
        FilteredApps.Clear();

        var selectedCategory = Categories.FirstOrDefault(c => c.IsSelected)?.Name;

        var query = AllApps.AsEnumerable();

        // The match is a case-insensitive substring test, so "code" keeps VS Code; a blank or
        // whitespace-only search keeps all eight apps.
        if (!string.IsNullOrWhiteSpace(SearchText))
            query = query.Where(a => a.Name.Contains(SearchText, StringComparison.OrdinalIgnoreCase));

        foreach (var app in query)
            FilteredApps.Add(app);
    }

    [RelayCommand]
    private async Task InstallAllAsync()
    {
        // Returns at once if a run is already in progress, so repeated clicks do not start
        // overlapping installs.
        if (IsInstalling)
            return;

        IsInstalling = true;
        LogText = string.Empty;
        StatusText = "Installation started...";

        try
        {
            // ToList takes a snapshot, so refiltering during the awaits does not change the
            // collection being enumerated.
            foreach (var app in FilteredApps.ToList())
            {
                app.Status = "Installing";
                AppendLog($"▶ Installing {app.Name} ({app.WingetId})...");

                await _wingetService.InstallPackageAsync(app.WingetId, message =>
                {
                    // The progress callback is passed to the UI dispatcher before it updates the
                    // bound LogText.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        AppendLog(message);
                    });
                });

                // This runs only after the await completes; if the install throws, the loop stops,
                // this app stays "Installing", and finally still clears IsInstalling.
                app.Status = "Installed";
                AppendLog($"✔ {app.Name} done.\n");
            }

            AppendLog("✅ All programs installed.");
            StatusText = "Installation completed.";
        }
        finally
        {
            IsInstalling = false;
        }
    }

    /// <summary>
    /// Each entry ends with a newline; LogText grows for the whole run and is cleared when a new
    /// run starts.
    /// </summary>
    private void AppendLog(string text) => LogText += text + Environment.NewLine;
}
