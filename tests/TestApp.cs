using System.Linq;
using System.Threading;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Avalonia.Threading;
using belnenix;
using belnenix.Models;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(belnenix.Tests.TestApp))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace belnenix.Tests;

/// <summary>
/// Runs the program's own App headless, on the database that db/setup.sh makes.
/// </summary>
public static class TestApp
{
    public static AppBuilder BuildAvaloniaApp() =>
        AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());

    /// <summary>
    /// Presses the button whose name or text is given, as a user's click does.
    /// </summary>
    public static void Press(Window window, string nameOrText)
    {
        var button = window.GetLogicalDescendants().OfType<Button>().First(b =>
            b.Name == nameOrText || b.Content as string == nameOrText ||
            (b.Content as TextBlock)?.Text == nameOrText);
        button.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
    }

    /// <summary>
    /// Types the login and password into a new login window and presses "Вход".
    /// </summary>
    public static MainWindow LogIn(string login, string password)
    {
        var window = new MainWindow();
        window.Show();
        window.LoginTextBox.Text = login;
        window.PasswordTextBox.Text = password;
        Press(window, "Вход");
        return window;
    }

    public static T Opened<T>(Window owner) where T : Window => owner.OwnedWindows.OfType<T>().Last();

    public static DemoCourseworkContext Db() => new();

    /// <summary>
    /// Waits for the message window that Dialog.ShowDialog opens over the owner, closes it with
    /// its OK button and returns its title and message.
    /// </summary>
    public static (string? title, string? message) DialogOver(Window owner)
    {
        for (var i = 0; i < 500 && owner.OwnedWindows.Count == 0; i++)
        {
            Dispatcher.UIThread.RunJobs();
            Thread.Sleep(10);
        }
        var dialog = owner.OwnedWindows.Single();
        var message = dialog.GetLogicalDescendants().OfType<TextBlock>().First().Text;
        Press(dialog, "OK");
        Assert.Empty(owner.OwnedWindows);
        return (dialog.Title, message);
    }
}
