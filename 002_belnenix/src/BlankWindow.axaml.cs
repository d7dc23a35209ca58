using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using belnenix.Models;

namespace belnenix;

public partial class BlankWindow : Window
{
    /// <summary>
    /// Window with only its markup loaded.
    /// </summary>
    public BlankWindow()
    {
        InitializeComponent();
    }
}
