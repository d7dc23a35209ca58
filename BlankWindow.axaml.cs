/*
 * Loads the window's markup layout and adds no behaviour of its own.
 */
using Avalonia.Controls;

namespace belnenix;

public partial class BlankWindow : Window
{
    public BlankWindow()
    {
        InitializeComponent();
    }
}
