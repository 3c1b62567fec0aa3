using CommunityToolkit.Mvvm.ComponentModel;

namespace DallaTor.Shell.Models;

public partial class AppItem : ObservableObject
{
    public string Name { get; set; } = string.Empty;
    public string WingetId { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;

    /// <summary>
    /// Changes while an install runs, so the lists showing it are told.
    /// </summary>
    [ObservableProperty] private string _status = string.Empty;
}
