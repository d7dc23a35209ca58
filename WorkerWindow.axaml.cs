/*
 * Shows a signed-in employee's name, position title and photo, and opens the statement-acceptance
 * and personal-file windows as dialogs owned by this window.
 */
using System;
using Avalonia.Controls;
using Avalonia.Media.Imaging;
using System.IO;
using Avalonia.Interactivity;
using belnenix.Models;

namespace belnenix;

public partial class WorkerWindow : Window
{
    public WorkerWindow(Employee employee)
    {
        InitializeComponent();
        FioTextBlock.Text = employee.Lastname + " " + employee.Firstname + " " + employee.Patronymic;
        RoleTextBlock.Text = employee.Position.Title;
        try
        {
            // The logo value is read as a path relative to the application's base directory.
            string logoPath = Path.Combine(AppContext.BaseDirectory, employee.Logo);
            EmployeeImage.Source = new Bitmap(logoPath);
        }
        catch
        {
            // Any exception while building the path or decoding the image leaves the picture
            // empty, so the window still opens.
            EmployeeImage.Source = null;
        }
    }

    private void AcceptStatement_OnClick(object sender, RoutedEventArgs e)
    {
        var acceptStatementWindow = new AcceptStatementWindow();
        // ShowDialog is not awaited, so this handler returns at once while the dialog stays modal
        // to this window.
        acceptStatementWindow.ShowDialog(this);
    }

    private void FormPersonalFile_OnClick(object sender, RoutedEventArgs e)
    {
        var formPersonalFileWindow = new FormPersonalFileWindow();
        formPersonalFileWindow.ShowDialog(this);
    }
}
