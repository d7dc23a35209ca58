/*
 * Builds a window sized to its content and centred on the owner, stacking the message above the OK
 * button, then shows it modally.
 */
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Layout;

namespace belnenix;

/// <summary>
/// Small modal message window with an OK button; the returned task ends when it closes.
/// </summary>
public static class Dialog
{
    public static Task ShowDialog(string title, string message, Window owner)
    {
        var okButton = new Button { Content = "OK", HorizontalAlignment = HorizontalAlignment.Center };
        var dialog = new Window
        {
            Title = title,
            SizeToContent = SizeToContent.WidthAndHeight,
            WindowStartupLocation = WindowStartupLocation.CenterOwner,
            Content = new StackPanel
            {
                Spacing = 10,
                Margin = new Avalonia.Thickness(20),
                Children = { new TextBlock { Text = message }, okButton }
            }
        };
        // The handler captures dialog, so it is attached only after the window exists; clicking OK
        // closes it and ends the task returned below.
        okButton.Click += (_, _) => dialog.Close();
        return dialog.ShowDialog(owner);
    }
}
