/*
 * Profile view that takes its ProfileViewModel from the constructor and uses it as its data
 * context.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using DallaTor.Shell.ViewModels;

namespace DallaTor.Shell.Views;

public partial class ProfilePage : UserControl
{
    public ProfilePage(ProfileViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }
}
