/*
 * Collects one applicant's details and inserts them as a new Applicant row. On opening, it reads
 * the highest existing code and proposes the next one. The create click checks the fields, parses
 * the code and saves through its own short-lived context.
 */
using System;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using belnenix.Models;

namespace belnenix;

public partial class CreateApplicantWindow : Window
{
    public CreateApplicantWindow()
    {
        InitializeComponent();
        using (var context = new DemoCourseworkContext())
        {
            // The cast to int? makes Max give null on an empty table, so the first code offered is
            // 1; with codes 4 and 9 it offers 10.
            code_prew = context.Applicants.Select(a => (int?)a.Code).Max() ?? 0;
            CodeTextBox.Text = (code_prew + 1).ToString();
        }
    }

    /// <summary>
    /// The click handler ignores this and saves whatever code the text box holds.
    /// </summary>
    public int code_prew;
    
    public void CreateApplicant_OnClick(object sender, RoutedEventArgs e)
    {
        using (var context = new DemoCourseworkContext())
        {
            if (string.IsNullOrWhiteSpace(FirstNameTextBox.Text) ||
                string.IsNullOrWhiteSpace(LastNameTextBox.Text) ||
                string.IsNullOrWhiteSpace(PatronymicTextBox.Text) ||
                DatePicker.SelectedDate == null ||
                string.IsNullOrWhiteSpace(CodeTextBox.Text) ||
                string.IsNullOrWhiteSpace(PassportTextBox.Text) ||
                string.IsNullOrWhiteSpace(AddressTextBox.Text) ||
                string.IsNullOrWhiteSpace(EmailTextBox.Text) ||
                string.IsNullOrWhiteSpace(PhoneNumberTextBox.Text) ||
                !int.TryParse(CodeTextBox.Text, out var code))
            {
                // Any blank field, missing date or code that is not a number leaves the window open
                // and saves nothing.
                return;
            }
            var newApplicant = new Applicant
            {
                Firstname = FirstNameTextBox.Text,
                Lastname = LastNameTextBox.Text,
                Patronymic = PatronymicTextBox.Text,
                Date = DatePicker.SelectedDate?.DateTime,
                Code = code,
                Passport = PassportTextBox.Text,
                Email = EmailTextBox.Text,
                Phone = PhoneNumberTextBox.Text,
                Address = AddressTextBox.Text
            };
            context.Applicants.Add(newApplicant);
            // Close runs only after SaveChanges returns, so a failed save leaves the window open.
            context.SaveChanges();
            Close();
        }
    }
}
