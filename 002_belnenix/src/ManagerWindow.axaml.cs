using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using belnenix.Models;

namespace belnenix;

public partial class ManagerWindow : Window
{
    /// <summary>
    /// Window with only its markup loaded.
    /// </summary>
    public ManagerWindow()
    {
        InitializeComponent();
    }
}
