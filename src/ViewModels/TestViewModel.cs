/*
 * Defines a view model with one test action that shows a message box.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Windows;

namespace DallaTor.Shell.ViewModels;

public partial class TestViewModel : ObservableObject
{
    /// <summary>
    /// The toolkit generates DoSomethingCommand from this method.
    /// </summary>
    [RelayCommand]
    private void DoSomething()
    {
        MessageBox.Show("Команда DoSomethingCommand выполнена!", "Тест", MessageBoxButton.OK, MessageBoxImage.Information);
    }
}
