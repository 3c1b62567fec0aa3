/*
 * Setup page whose constructor binds the given SetupViewModel as its data context.
 */
using System.Windows;
using System.Windows.Controls;
using DallaTor.Shell.ViewModels;

namespace DallaTor.Shell.Views;

public partial class SetupPage : Page
{
    public SetupPage(SetupViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }
}
