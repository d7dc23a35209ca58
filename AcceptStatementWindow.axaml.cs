/*
 * Lets the user pick an applicant code and one or more specialty codes, then saves one Statement
 * per chosen specialty with the current date and time, both document checkboxes and optional
 * points. Both lists are loaded from the database when the window opens and again after the
 * applicant dialog closes, so a new applicant can be picked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using belnenix.Models;

namespace belnenix;

public partial class AcceptStatementWindow : Window
{
    //свойства
    #nullable disable
    public List<string?> AcceptApplicantList { get; set; }
    public List<string?> AcceptSpecialtyList { get; set; }

    //конструкторы
    public AcceptStatementWindow()
    {
        InitializeComponent();
        DisplayComboBoxes();
    }

    //методы
    public void LoadComboBoxes()
    {
        using var db = new DemoCourseworkContext();
        // Codes become strings so the click handler can match the selected combo box item back to
        // an applicant by string comparison.
        AcceptApplicantList = db.Applicants.Select(a => a.Code.ToString()).ToList();
        AcceptSpecialtyList = db.Specialties.Select(s => s.Code).ToList();
    }
    
    public void DisplayComboBoxes()
    {
        LoadComboBoxes();
        AcceptApplicantComboBox.ItemsSource = AcceptApplicantList;
        AcceptSpecialtyListBox.ItemsSource = AcceptSpecialtyList;
    }
    #nullable enable
    private void AcceptStatementButton_OnClick(object? sender, RoutedEventArgs e)
    {
        using var db = new DemoCourseworkContext();
        
        // Nothing is saved without a selected applicant; an empty specialty selection adds no
        // rows.
        if (AcceptApplicantComboBox.SelectedItem == null || AcceptSpecialtyListBox.SelectedItems == null)
            return;

        var selectedApplicantCodeStr = AcceptApplicantComboBox.SelectedItem.ToString();
        var applicant = db.Applicants.FirstOrDefault(a => a.Code.ToString() == selectedApplicantCodeStr);

        if (applicant == null)
            return;

        int? points = null;

        // Points stay null when the box is empty or not an integer, such as "abc".
        if (int.TryParse(PointsTextBox.Text, out var parsedPoints))
        {
            points = parsedPoints;
        }

        // Обработка каждой выбранной специальности
        foreach (string selectedSpecialtyCode in AcceptSpecialtyListBox.SelectedItems.Cast<string>())
        {
            var specialty = db.Specialties.FirstOrDefault(s => s.Code == selectedSpecialtyCode);
            
            if (specialty == null)
                continue;

            // For example, specialty code "A1" and applicant code 15 give "A1-15".
            string personalNumberStr = $"{specialty.Code}-{applicant.Code}";

            var statement = new Statement
            {
                PersonalNumber = personalNumberStr,
                SubmissionDate = DateOnly.FromDateTime(DateTime.Now),
                SubmissionTime = TimeOnly.FromDateTime(DateTime.Now),
                ApplicantCode = applicant.Id,
                ApplicantSpeciality = specialty.Id,
                Passport = PassportCheckBox.IsChecked,
                Diploma = DiplomaCheckBox.IsChecked,
                Points = points
            };

            db.Statements.Add(statement);
        }

        // All statements are saved together in one call after the loop.
        db.SaveChanges();
    }

    private async void CreateApplicantWindowButton_OnClick(object? sender, RoutedEventArgs e)
    {
        var createApplicantWindow = new CreateApplicantWindow();
        // Awaiting the modal dialog holds the reload until it closes.
        await createApplicantWindow.ShowDialog(this);
        DisplayComboBoxes();
    }
}
