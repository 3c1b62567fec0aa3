/*
 * User control for the dashboard; its constructor only loads the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using DallaTor.Shell.Services;

namespace DallaTor.Shell.Views;

public partial class DashboardView : UserControl
{
    public DashboardView()
    {
        InitializeComponent();
    }
}
