/*
 * Entry point that builds the app around App with platform detection, the Inter font and trace
 * logging, then runs it under the classic desktop lifetime.
 */
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using belnenix.Models;
using System;

namespace belnenix;

internal class Program
{
    [STAThread]
    public static void Main(string[] args) => BuildAvaloniaApp() 
        .StartWithClassicDesktopLifetime(args);

    public static AppBuilder BuildAvaloniaApp() // Создание стадии
    {
        return AppBuilder.Configure<App>()
            .UsePlatformDetect()
            .WithInterFont()
            .LogToTrace();
    }
}
