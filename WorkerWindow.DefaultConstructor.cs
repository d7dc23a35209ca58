/*
 * Worker window whose constructor only loads its XAML components.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using belnenix.Models;

namespace belnenix;

public partial class WorkerWindow : Window
{
    public WorkerWindow()
    {
        InitializeComponent();
    }
}
