/*
 * Hosts a test window bound to an injected TestViewModel; its click handler shows a message box,
 * then runs the view model's command.
 */
using DallaTor.Shell.ViewModels;
using System.Windows;

namespace DallaTor.Shell.Views;

public partial class TestWindow : Window
{
    private readonly TestViewModel _viewModel;

    public TestWindow(TestViewModel viewModel)
    {
        InitializeComponent();
        _viewModel = viewModel;
        DataContext = _viewModel;
    }

    private void TestButton_Click(object sender, RoutedEventArgs e)
    {
        MessageBox.Show("Кнопка нажата! Обработчик TestButton_Click сработал.", "Тест", MessageBoxButton.OK, MessageBoxImage.Information);
        // The command runs only after the first dialog closes, because MessageBox.Show blocks
        // until it is dismissed.
        if (_viewModel.DoSomethingCommand.CanExecute(null))
        {
            _viewModel.DoSomethingCommand.Execute(null);
        }
    }
}
