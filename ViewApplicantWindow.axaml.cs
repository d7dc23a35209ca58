using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Platform.Storage;
using belnenix.Models;


namespace belnenix;

public partial class ViewApplicantWindow : Window
{
    /// <summary>
    /// Window listing every applicant; the list is reloaded from the database when it opens and
    /// again after the add form closes.
    /// </summary>
    public ViewApplicantWindow()
    {
        InitializeComponent();
        // The list is filled here, before the window is shown, so it never opens empty while
        // rows exist.
        DisplayApplicant();
    }

    private List<Applicant> dataSourceApplicants;

    public void LoadData()
    {
        using (var context = new DemoCourseworkContext())
        {
            // A new context per load means each refresh reads current rows rather than tracked, cached
            // entities.
            // Projecting into new Applicant objects gives plain copies that stay usable for
            // binding after the context is disposed.
            dataSourceApplicants = context.Applicants
                .Select(a => new Applicant
                {
                    Id = a.Id,
                    Firstname = a.Firstname,
                    Lastname = a.Lastname,
                    Patronymic = a.Patronymic,
                    Code = a.Code,
                    Date = a.Date,
                    Address = a.Address,
                    Email = a.Email,
                    Phone = a.Phone
                })
                .ToList();
        }
    }

    public void DisplayApplicant()
    {
        LoadData();
        // Assigning a fresh list replaces the whole ListBox contents, so an empty table shows an
        // empty list.
        ApplicantListBox.ItemsSource = dataSourceApplicants;
    }

    private async void CreateApplicantWindowButton_OnClick(object? sender, RoutedEventArgs e)
    {
        var createApplicantWindow = new CreateApplicantWindow();
        // Awaiting the modal dialog makes the reload run only after the add form has closed, so a
        // new applicant appears.
        // The reload below runs after the dialog closes however it is closed, whether or not
        // anything was saved.
        await createApplicantWindow.ShowDialog(this);
        DisplayApplicant();
    }

}
