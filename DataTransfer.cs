using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;

namespace belnenix;

/// <summary>
/// Application-wide references that App sets at start-up.
/// </summary>
public static class DataTransfer
{
    public static IClassicDesktopStyleApplicationLifetime? DesktopLifetime { get; set; }

    public static Window? MainWindow { get; set; }
}
