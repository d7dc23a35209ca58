/*
 * Shows a signed-in employee's full name, position and photo, and opens each manager task as a
 * modal dialog owned by this window. The Employee constructor chains to the parameterless one
 * first, so the named controls exist before they are filled. Each click creates a new window
 * instance, so no dialog state carries over between openings.
 */
using System;
using System.IO;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Media.Imaging;
using belnenix.Models;

namespace belnenix;

public partial class ManagerWindow : Window
{
    /// <summary>
    /// Window with only its markup loaded.
    /// </summary>
    public ManagerWindow()
    {
        InitializeComponent();
    }

    public ManagerWindow(Employee employee) : this()
    {
        // Parts are joined with single spaces in last, first, patronymic order; a null part
        // concatenates as empty and leaves a doubled space.
        FioTextBlock.Text = employee.Lastname + " " + employee.Firstname + " " + employee.Patronymic;
        // This is outside the try, so the employee must arrive with Position set.
        RoleTextBlock.Text = employee.Position.Title;
        try
        {
            // Logo is resolved against the application folder; a missing file or unreadable image
            // falls to the catch and leaves the image empty.
            EmployeeImage.Source = new Bitmap(Path.Combine(AppContext.BaseDirectory, employee.Logo));
        }
        catch
        {
            EmployeeImage.Source = null;
        }
    }

    private void History_OnClick(object sender, RoutedEventArgs e) => new HistoryWindow().ShowDialog(this);

    private void AcceptStatement_OnClick(object sender, RoutedEventArgs e) => new Manager.AcceptStatementWindow().ShowDialog(this);

    private void CreateApplicant_OnClick(object sender, RoutedEventArgs e) => new Manager.CreateApplicantWindow().ShowDialog(this);

    private void FormPersonalFile_OnClick(object sender, RoutedEventArgs e) => new Manager.FormPersonalFileWindow().ShowDialog(this);

    private void LoginHistory_OnClick(object sender, RoutedEventArgs e) => new Manager.HistoryWindow().ShowDialog(this);

    private void ViewApplicant_OnClick(object sender, RoutedEventArgs e) => new Manager.ViewApplicantWindow().ShowDialog(this);
}
