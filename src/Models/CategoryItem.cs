using CommunityToolkit.Mvvm.ComponentModel;

namespace DallaTor.Shell.Models;

public partial class CategoryItem : ObservableObject
{
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Only IsSelected raises change notifications; setting Name notifies nothing.
    /// </summary>
    [ObservableProperty] private bool _isSelected;
}
