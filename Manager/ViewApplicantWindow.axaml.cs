/*
 * Lets the admissions head pick an applicant and view their name, code, passport and specialty.
 * The combo box holds "Id - Firstname Lastname Patronymic" strings. The button handler parses the
 * leading id, fills the fields, then calls DisplayApplicant. DisplayApplicant reloads the name and
 * the specialty title from the applicant's first statement.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using belnenix.Models;
using System.Linq;
using System;

namespace belnenix.Manager;

public partial class ViewApplicantWindow : Window // Окно просмотра для начальника приемной комиссии 
{
    public ViewApplicantWindow()
    {
        InitializeComponent();
        LoadData();
    }

    public void LoadData() // Загрузка информации
    {
        using var db = new DemoCourseworkContext(); // Подключение бд
        ApplicantsComboBox.ItemsSource = db.Applicants.Select(x => $"{x.Id} - {x.Firstname} {x.Lastname} {x.Patronymic}").ToList(); // Массив ApplicantsComboBox
    }
    
    public async void CatchApplicantButton_OnClick(object sender, RoutedEventArgs e)
    {
        if (ApplicantsComboBox.SelectedItem is null) // Проверка на null
        {
            return;
        }

        using var db = new DemoCourseworkContext(); // Подключение бд
        
        // First throws when no applicant has the parsed id.
        var applicant = db.Applicants
            .Where(a => a.Id == Convert.ToInt32(ApplicantsComboBox.SelectedItem.ToString().Split(" - ")[0]))
            .Select(a => new
            {
                a.Id,
                a.Lastname,
                a.Firstname,
                a.Patronymic,
                a.Code,
                a.Passport,
                a.Date,
                a.Address,
                a.Email,
                a.Phone
            }).First();

        FIOApplicant.Text = $"{applicant.Lastname} {applicant.Firstname} {applicant.Patronymic}";
        КодTextBlock.Text = $"{applicant.Code}";
        ПаспортTextBlock.Text = $"{applicant.Passport}";
        DisplayApplicant();
    }
    
    public void DisplayApplicant() // Показывать данные абитуриента
    {
        if (ApplicantsComboBox.SelectedItem is null)
        {
            return;
        }
        
        using var db = new DemoCourseworkContext(); // Подключение бд

        // The first Where tests only the selection, not the row; the id filter after the
        // projection picks the applicant. The specialty comes from Statements.First(), with no
        // ordering given, so it is whichever statement the database returns first.
        var selectData = db.Applicants.Where(b => ApplicantsComboBox.SelectedItem != null)
            .Select(b => new
            {
                b.Id,
                b.Firstname,
                b.Lastname,
                b.Patronymic,
                ApplicantSpeciality = b.Statements.First().ApplicantSpecialityNavigation.Title
            }).Where(b => b.Id == Convert.ToInt32(ApplicantsComboBox.SelectedItem.ToString().Split(" - ")[0])).FirstOrDefault();
        
        // When nothing matches, each null concatenates as empty, so the name becomes two spaces
        // and the specialty text becomes null.
        FIOApplicant.Text = selectData?.Lastname + " " + selectData?.Firstname + " " + selectData?.Patronymic;
        admissionTextBlock.Text = selectData?.ApplicantSpeciality;

    }
}
