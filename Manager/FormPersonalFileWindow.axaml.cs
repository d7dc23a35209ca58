/*
 * Shows one applicant's personal file. On construction it fills the applicant and specialty combo
 * boxes. When an applicant is picked, it loads that applicant's first statement, with its
 * applicant and specialty details, into text blocks. The applicant is found by parsing the number
 * before " - " in the chosen item. Each method opens its own context and disposes it on return.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using belnenix.Models;
using System;
using System.Linq;

namespace belnenix.Manager;

public partial class FormPersonalFileWindow : Window
{
    public FormPersonalFileWindow()
    {
        InitializeComponent();
        LoadData();
    }

    /// <summary>
    /// Hides Statement's ApplicantCode, Passport and Diploma with new members. Code typed as
    /// StatementPresenter sees a string code and text flags, while code typed as Statement still
    /// sees the base values.
    /// </summary>
    public class StatementPresenter : Statement // Отображение заявления
    {
        public new string? ApplicantCode { get; set; } // Код абитуриента

        public string? ApplicantSpecialty { get; set; } // Специальность абитуриента

        public bool? PassportBool { get; set; } // Сдан ли паспорт - bool

        public bool? DiplomaBool { get; set; } // Сдан ли диплом - bool

        /// <summary>
        /// Null and false both read as "Не сдан".
        /// </summary>
        public new string Passport => // Строчное значение
            PassportBool == true ? "Сдан" : "Не сдан";

        public new string Diploma => // Строчное значение
            DiplomaBool == true ? "Сдан" : "Не сдан";
    }

    public void LoadData() // Загрузка информации
    {
        using var db = new DemoCourseworkContext(); // Подключение бд
        // Items look like "12 - Lastname Firstname Patronymic", and the selection handler parses
        // the id prefix back out.
        ApplicantCodeListComboBox.ItemsSource = db.Applicants.Select(x => $"{x.Id} - {x.Lastname} {x.Firstname} {x.Patronymic}").ToList(); // Массив ApplicantCodeListComboBox
        SpecialtyListComboBox.ItemsSource = db.Specialties.Select(x => $"{x.Title} - {x.Code}").ToList(); // Массив SpecialtyListComboBox
    }

    public void ApplicantCodeListComboBox_OnSelectionChanged(object sender, RoutedEventArgs e) // Таблица информации абитуриента (комиссии)
    {
        using var db = new DemoCourseworkContext(); // Подключение бд
        // With nothing selected the filter is false, perdata is null and every field shows the
        // waiting text. For item "12 - ...", statements whose applicant Id is 12 match, and only
        // the first is shown.
        var perdata = db.Statements.Where(b => ApplicantCodeListComboBox.SelectedItem != null &&
                                               b.ApplicantCodeNavigation.Id == Convert.ToInt32(ApplicantCodeListComboBox.SelectedItem.ToString().Split(" - ")[0])).Select(x => new {
            x.PersonalNumber,
            x.SubmissionDate,
            x.SubmissionTime,
            ApplicantCode = x.ApplicantCodeNavigation.Code,
            x.ApplicantCodeNavigation.Lastname,
            x.ApplicantCodeNavigation.Firstname,
            x.ApplicantCodeNavigation.Patronymic,
            x.ApplicantCodeNavigation.Passport,
            x.ApplicantCodeNavigation.Email,
            x.ApplicantCodeNavigation.Phone,
            x.ApplicantCodeNavigation.Address,
            x.ApplicantCodeNavigation.Date,
            ApplicantSpeciality = x.ApplicantSpecialityNavigation.Title,
            DiplomaBool = x.Diploma,
            PassportBool = x.Passport
        }).FirstOrDefault();

        PersonalNumberTextBlock.Text = perdata != null ? $"{perdata.PersonalNumber} - {perdata.SubmissionDate} {perdata.SubmissionTime}" : "Ожидает ввода...";
        ApplicantFullNameTextBlock.Text = perdata != null ? $"{perdata.Lastname} {perdata.Firstname} {perdata.Patronymic}" : "Ожидает ввода...";
        PassportTextBlock.Text = perdata != null ? $"Код - {perdata.ApplicantCode}, Паспорт - {perdata.Passport}" : "Ожидает ввода...";
        EmailAndPhoneTextBlock.Text = perdata != null ? $"{perdata.Email} - {perdata.Phone}" : "Ожидает ввода...";
        AddressTextBlock.Text = perdata?.Address ?? "Ожидает ввода...";
        BirthdateTextBlock.Text = perdata != null ? $"{perdata.Date}" : "Ожидает ввода...";
        SpecialtyTextBlock.Text = perdata?.ApplicantSpeciality ?? "Ожидает ввода...";
        // ?? binds tighter than ?:, so a null record or a null flag reads as "Не сдан".
        PassportBoolTextBlock.Text = perdata?.PassportBool ?? false ? "Сдан" : "Не сдан";
        DiplomaBoolTextBlock.Text = perdata?.DiplomaBool ?? false ? "Сдан" : "Не сдан";
       
    }
}
