/*
 * Fills the window with an employee's full name, position title and photo from a path under the
 * application folder, and opens a modal BlankWindow from a button.
 */
using System;
using System.IO;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Media;
using belnenix.Models;

namespace belnenix;

public partial class VolunteerWindow : Window
{
    public VolunteerWindow(Employee employee) : this()
    {
        FioTextBlock.Text = employee.Lastname + " " + employee.Firstname + " " + employee.Patronymic;
        RoleTextBlock.Text = employee.Position.Title;
        try
        {
            var fullPath = Path.Combine(AppContext.BaseDirectory, employee.Logo); 
            EmployeeImage.Source = new Avalonia.Media.Imaging.Bitmap(fullPath);
        }
        catch
        {
            // Any load failure, such as a missing or unreadable file or a null Logo, leaves the
            // image empty instead of failing the window.
            EmployeeImage.Source = null;
        }

    }

    private void InfoSpecialtyButton_OnClick(object? sender, RoutedEventArgs e)
    {
        var blankWindow = new BlankWindow();
        blankWindow.ShowDialog(this);
    }
}
