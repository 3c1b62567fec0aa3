using System.Windows.Controls;

namespace DallaTor.Shell.Views;

/// <summary>
/// Interaction logic for AniCoreView.xaml. The caller sets the DataContext.
/// </summary>
public partial class AniCoreView : UserControl
{
    public AniCoreView()
    {
        InitializeComponent();
    }
}
