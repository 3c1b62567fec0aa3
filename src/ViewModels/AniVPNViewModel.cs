/*
 * View model exposing only a connection status that starts as Disconnected.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace DallaTor.Shell.ViewModels;

public partial class AniVPNViewModel : ObservableObject
{
    [ObservableProperty] private string _connectionStatus = "Disconnected";
}
