using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using belnenix.Models;

namespace belnenix;

public partial class MainWindow : Window // Главное окно 
{
    /// <summary>
    /// Window with only its markup loaded.
    /// </summary>
    public MainWindow()
    {
        InitializeComponent(); // Инициализация компонента
    }
}
