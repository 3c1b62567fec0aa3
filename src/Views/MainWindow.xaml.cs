using System.Windows;
using System.Windows.Input;
using DallaTor.Shell.ViewModels;

namespace DallaTor.Shell.Views;

public partial class MainWindow : Window
{
    public MainWindow(MainViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
        // WPF made the login window the main window and clears it when that window closes; the
        // title bar commands act on Application.MainWindow.
        Application.Current.MainWindow = this;
    }

    private void TitleBar_MouseDown(object sender, MouseButtonEventArgs e)
    {
        // DragMove throws unless the left button is pressed, so other buttons are ignored.
        if (e.ChangedButton == MouseButton.Left)
        {
            DragMove();
        }
    }
}
