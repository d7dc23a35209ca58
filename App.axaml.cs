/*
 * Starts the Avalonia application by loading its XAML. Only under a classic desktop lifetime does
 * it create the main window and store that window and the lifetime in DataTransfer.
 */
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using belnenix.Models;

namespace belnenix;

public partial class App : Application // Статусы приложения
{
    public override void Initialize()
    {
        AvaloniaXamlLoader.Load(this);
    }

    public override void OnFrameworkInitializationCompleted() // Инициализация приложения
    {
        // Under any other lifetime, no window is created here and DataTransfer is not set.
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            // при закрытии окна закрывается приложение
            DataTransfer.DesktopLifetime = desktop;

            var mainWindow = new MainWindow();
            DataTransfer.MainWindow = mainWindow;
            desktop.MainWindow = mainWindow;
        }

        base.OnFrameworkInitializationCompleted();
    }
}
