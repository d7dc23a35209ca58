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
    public ViewApplicantWindow()
    {
        InitializeComponent();
        using (var context = new DemoCourseworkContext())
        {
            // The list is filled here, before the window is shown, so it never opens empty while
            // rows exist.
            DisplayApplicant();
        }
    }

    private List<Applicant> dataSourceApplicants;

    public void LoadData()
    {
        // A new context per load means each refresh reads current rows rather than tracked, cached
        // entities.
        using (var context = new DemoCourseworkContext())
        {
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
        var dataSource = dataSourceApplicants;
        ApplicantListBox.ItemsSource = dataSource;
    }

    private async void CreateApplicantWindowButton_OnClick(object? sender, RoutedEventArgs e)
    {
        var createApplicantWindow = new CreateApplicantWindow();
        // The reload below runs after the dialog closes however it is closed, whether or not
        // anything was saved.
        await createApplicantWindow.ShowDialog(this);
        DisplayApplicant();
    }
}
