using System.Windows;
using System.Windows.Controls;

namespace DallaTor.Shell.Views;

/// <summary>
/// Interaction logic for AniVPNView.xaml
/// </summary>
public partial class AniVPNView : UserControl
{
    /// <summary>
    /// Code-behind only loads the XAML and sets no DataContext here.
    /// </summary>
    public AniVPNView()
    {
        InitializeComponent();
    }
}
