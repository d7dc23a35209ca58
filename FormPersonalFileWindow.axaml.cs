/*
 * Shows statements from the database in a list that can be narrowed to one applicant code picked
 * in a combo box. The constructor fills the combo box with applicant codes once, then calls
 * DisplayStatements. Each display pass reloads every statement through LoadData, keeps only rows
 * whose code equals the selected one, and refills the bound collection. StatementPresenter carries
 * the joined codes and turns the nullable passport and diploma flags into display text.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using belnenix.Models;
using Microsoft.EntityFrameworkCore;

namespace belnenix;

public partial class FormPersonalFileWindow : Window
{
    // dataSourceStatements - исходные данные
    private List<StatementPresenter>? dataSourceStatements;
    /// <summary>
    /// Filled once in the constructor, so codes added to the database later do not appear until the
    /// window is reopened.
    /// </summary>
    private List<string>              ApplicantCodeList;

    // statements - отображаемые данные на основе фильтрации dataSourceStatements
    private ObservableCollection<StatementPresenter> statements = new();

    public FormPersonalFileWindow()
    {
        InitializeComponent();

        using var db = new DemoCourseworkContext();
        // Distinct runs on the string form, so an applicant with several statements appears once
        // in the combo box.
        ApplicantCodeList = db.Statements
                              .Include(a => a.ApplicantCodeNavigation)
                              .Select(a => a.ApplicantCodeNavigation.Code.ToString())
                              .Distinct()
                              .ToList();

        ApplicantCodeListComboBox.ItemsSource = ApplicantCodeList;

        DisplayStatements();
    }
    
    public void LoadData()
    {
        using var db = new DemoCourseworkContext();

        // Codes are converted to strings here so they compare directly with the strings held in
        // the combo box.
        dataSourceStatements = db.Statements.Include(s => s.ApplicantCodeNavigation)
                                 .Include(s => s.ApplicantSpecialityNavigation)
                                 .Select(s => new StatementPresenter
                                 {
                                     Id = s.Id,
                                     PersonalNumber = s.PersonalNumber,
                                     SubmissionDate = s.SubmissionDate,
                                     SubmissionTime = s.SubmissionTime,
                                     ApplicantCode = s.ApplicantCodeNavigation.Code.ToString(),
                                     ApplicantSpecialty = s.ApplicantSpecialityNavigation.Code,
                                     PassportBool = s.Passport,
                                     DiplomaBool = s.Diploma,
                                     Points = s.Points,
                                 })
                                 .ToList();
    }
    
    private void DisplayStatements()
    {
        LoadData();

        // With nothing selected, SelectedItem is null, the pattern below fails and every loaded
        // row is shown.
        List<StatementPresenter> displayedStatements = dataSourceStatements;

        if (ApplicantCodeListComboBox.SelectedItem is string selectedApplicantCode)
        {
            displayedStatements = displayedStatements.Where(it => it.ApplicantCode == selectedApplicantCode).ToList();
        }

        // The same collection instance is cleared and refilled rather than replaced.
        statements.Clear();
        foreach (StatementPresenter c in displayedStatements)
        {
            statements.Add(c);
        }
        StatementListBox.ItemsSource = statements;
    }
    
    public void ApplicantCodeListComboBox_OnSelectionChanged(object? sender, RoutedEventArgs e)
    {
        DisplayStatements();
    }
    
    private void ViewApplicantButton_OnClick(object? sender, RoutedEventArgs e)
    {
        ViewApplicantWindow w = new ViewApplicantWindow();
        w.ShowDialog(this);
    }
    
    // Подкласс, который добавляет дополнительное свойство для отображения, также он необходим для преобразования
    // bool? типа Passport и Diploma в строковый формат.
    // Решили показывать Да/нет/"" вместо true/false/NULL
    public class StatementPresenter : Statement
    {
        public string ApplicantCode     { get; set; }

        public string ApplicantSpecialty { get; set; }

        /// <summary>
        /// Holds the raw nullable value, which leaves the name Passport free for the text version
        /// below.
        /// </summary>
        public bool? PassportBool { get; set; }

        public bool? DiplomaBool  { get; set; }

        /// <summary>
        /// Maps true to "Да", false to "Нет" and null to an empty string; the template binds
        /// this property.
        /// </summary>
        public string Passport => PassportBool.HasValue ? (PassportBool.Value ? "Да" : "Нет") : "";

        public string Diploma => DiplomaBool.HasValue ? (DiplomaBool.Value ? "Да" : "Нет") : "";
    }
}
