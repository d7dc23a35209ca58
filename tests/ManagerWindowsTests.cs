/*
 * Exercises the belnenix.Manager windows, each reached as a user would: log in as manager, press a
 * button on the manager window, then take the newest owned window of the expected type. Validation
 * and success are checked through DialogOver, which waits for the message window, reads its title
 * and first text and closes it with OK. That lets one test trigger several messages in turn on the
 * same window. Tests that need extra rows add them through a context before opening the window,
 * and read results back through fresh contexts.
 */
using System;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using belnenix.Models;
using Xunit;
using static belnenix.Tests.TestApp;

namespace belnenix.Tests;

using belnenix.Manager;

/// <summary>
/// 002's windows in namespace belnenix.Manager, as the manager window opens them.
/// </summary>
public class ManagerWindowsTests
{
    /// <summary>
    /// Each call logs in anew, so every test gets its own manager window; the opened window is
    /// owned by the manager window, not the login window.
    /// </summary>
    private static T Open<T>(string button) where T : Window
    {
        var manager = Opened<ManagerWindow>(LogIn("manager", "manager"));
        Press(manager, button);
        return Opened<T>(manager);
    }

    /// <summary>
    /// Choosing an applicant Id must make the window find that applicant's statement and preselect
    /// its specialty Id, 3 here, after which accepting reports success.
    /// </summary>
    [AvaloniaFact]
    public void AcceptStatementSelectsTheFoundStatementAndAcceptsIt()
    {
        var applicant = new Applicant { Firstname = "Олег", Lastname = "Титов", Passport = "4500 1", Address = "г. Омск", Phone = "+7900" };
        using (var db = Db())
        {
            db.Applicants.Add(applicant);
            db.SaveChanges();
            // As 001's window writes it: numbered by the Code, ApplicantCode holds the Id.
            applicant.Code = applicant.Id + 1;
            // ApplicantSpeciality is the raw Id 3, which the window must later show as the
            // selected specialty.
            db.Statements.Add(new Statement { PersonalNumber = $"ЭБУ-{applicant.Code}", ApplicantCode = applicant.Id, ApplicantSpeciality = 3 });
            // This save also writes the Code set above, because the applicant is still tracked by
            // the same context.
            db.SaveChanges();
        }
        var window = Open<AcceptStatementWindow>("AcceptStatementButton");

        // The combo lists applicant Ids as text; setting it must trigger the lookup that fills the
        // specialty combo.
        window.GrantStatementApplicantListComboBox.SelectedItem = applicant.Id.ToString();

        Assert.Equal(applicant.Id.ToString(), window.GrantStatementApplicantListComboBox.SelectedItem);
        Assert.Equal("3", window.GrantSpecialtyApplicantListComboBox.SelectedItem);
        Press(window, "Принять заявление");
        Assert.Equal(("Успешно", "Статус заявления принят"), DialogOver(window));
    }

    /// <summary>
    /// The checks run in order: with nothing chosen the code message comes first; once a code is
    /// set, clearing the specialty, which choosing the code may have filled, brings the specialty
    /// message.
    /// </summary>
    [AvaloniaFact]
    public void AcceptStatementAsksForCodeThenForSpecialty()
    {
        var window = Open<AcceptStatementWindow>("AcceptStatementButton");

        Press(window, "Принять заявление");
        Assert.Equal(("Ошибка", "Не выбран код абитуриента"), DialogOver(window));

        window.GrantStatementApplicantListComboBox.SelectedItem = "1";
        window.GrantSpecialtyApplicantListComboBox.SelectedItem = null;
        Press(window, "Принять заявление");
        Assert.Equal(("Ошибка", "Не выбрана специальность"), DialogOver(window));
    }

    /// <summary>
    /// This form takes the code and the date as typed text, so tests can feed words into them; the
    /// date is written year-month-day.
    /// </summary>
    private static void Fill(CreateApplicantWindow form, string firstName, string code)
    {
        form.FirstnameTextBox.Text = firstName;
        form.LastnameTextBox.Text = "Белова";
        form.PatronymicTextBox.Text = "Андреевна";
        form.CodeMaskedTextBox.Text = code;
        form.PassportTextBox.Text = "4516 303030";
        form.DateTextBox.Text = "2008-09-01";
        form.AddressTextBox.Text = "г. Калуга";
        form.EmailTextBox.Text = "belova@example.com";
        form.PhoneTextBox.Text = "+79004440000";
    }

    [AvaloniaFact]
    public void CreateApplicantSavesAFullForm()
    {
        var form = Open<CreateApplicantWindow>("CreateApplicantButton");
        // The maximum plus 1000 keeps the code clear of codes that other tests build from the
        // maximum.
        var code = Db().Applicants.Max(a => a.Code) + 1000;

        Fill(form, "Вера", code.ToString());
        Press(form, "Создать");

        Assert.Equal(("Успешно", "Заявка успешно создана!"), DialogOver(form));
        var saved = Db().Applicants.Single(a => a.Code == code);
        // The typed date text must be parsed to midnight of that day.
        Assert.Equal(("Вера", new DateTime(2008, 9, 1)), (saved.Firstname, saved.Date!.Value));
    }

    /// <summary>
    /// Each bad input stops the save with its own message, in field order: empty first name,
    /// non-numeric code, unreadable date. Refilling the whole form between attempts undoes the
    /// field the previous step broke, and no attempt may add a row.
    /// </summary>
    [AvaloniaFact]
    public void CreateApplicantStopsAtAnEmptyFirstNameAWordCodeOrAnUnreadableDate()
    {
        var before = Db().Applicants.Count();
        var form = Open<CreateApplicantWindow>("CreateApplicantButton");

        Fill(form, "", "5555");
        Press(form, "Создать");
        Assert.Equal(("Ошибка", "Пожалуйста,введите имя"), DialogOver(form));

        Fill(form, "Вера", "пять");
        Press(form, "Создать");
        Assert.Equal(("Ошибка", "Пожалуйста, введите код"), DialogOver(form));

        Fill(form, "Вера", "5555");
        form.DateTextBox.Text = "вчера";
        Press(form, "Создать");
        Assert.Equal(("Ошибка", "Пожалуйста, введите дату"), DialogOver(form));
        Assert.Equal(before, Db().Applicants.Count());
    }

    /// <summary>
    /// Choosing an applicant with statements fills the panel from their first one; choosing one
    /// without statements leaves the placeholder text and shows the diploma as not handed in.
    /// </summary>
    [AvaloniaFact]
    public void PersonalFileFillsFromTheFirstStatementOrWaits()
    {
        // Adds an applicant with no statements, so the second half of the test has one to select.
        using (var db = Db())
        {
            db.Applicants.Add(new Applicant
            {
                Firstname = "Нина", Lastname = "Пустова", Code = db.Applicants.Max(a => a.Code) + 1,
                Passport = "4517 000000", Address = "г. Псков", Phone = "+79003330000"
            });
            db.SaveChanges();
        }
        var window = Open<FormPersonalFileWindow>("FormPersonalFileButton");

        // Items read "Code - full name"; the personal number is checked only by its prefix.
        window.ApplicantCodeListComboBox.SelectedItem = "1 - Петров Иван Алексеевич";
        Assert.StartsWith("ИСП-1 - ", window.PersonalNumberTextBlock.Text);
        Assert.Equal("Петров Иван Алексеевич", window.ApplicantFullNameTextBlock.Text);
        Assert.Equal("Информационные системы и программирование", window.SpecialtyTextBlock.Text);
        Assert.Equal("Сдан", window.DiplomaBoolTextBlock.Text);

        // The item is found by its ending, with the trailing space where this applicant, added
        // without a patronymic, has none; Last picks the newest if earlier runs added the same
        // name.
        window.ApplicantCodeListComboBox.SelectedItem = window.ApplicantCodeListComboBox.Items
            .Cast<string>().Last(i => i.EndsWith("Пустова Нина "));
        Assert.Equal("Ожидает ввода...", window.PersonalNumberTextBlock.Text);
        Assert.Equal("Ожидает ввода...", window.SpecialtyTextBlock.Text);
        Assert.Equal("Не сдан", window.DiplomaBoolTextBlock.Text);
    }

    /// <summary>
    /// Choosing a login must narrow the date combo to that login's distinct attempt times, and
    /// choosing a date must show that attempt's result.
    /// </summary>
    [AvaloniaFact]
    public void HistoryNarrowsDatesToTheLoginAndShowsTheResult()
    {
        var failed = new DateTime(2020, 1, 3, 10, 0, 0);
        using (var db = Db())
        {
            db.EmployeesHistories.Add(new EmployeesHistory
                { Employee = db.Employees.Single(e => e.Login == "worker"), LastLogin = failed, SuccessLogin = false });
            db.SaveChanges();
        }
        var window = Open<HistoryWindow>("LoginHistoryButton");

        window.LoginComboBox.SelectedItem = "worker";
        var workerDates = Db().EmployeesHistories.Where(h => h.Employee!.Login == "worker")
            .Select(h => h.LastLogin).Distinct().ToList();
        // Both sides are sorted, so only the set of dates is compared, not the combo's order.
        Assert.Equal(workerDates.OrderBy(d => d), window.DateComboBox.Items.Cast<DateTime?>().OrderBy(d => d));

        window.DateComboBox.SelectedItem = failed;
        Assert.Equal("Провально", window.SuccessLoginTextBlock.Text);

        window.LoginComboBox.SelectedItem = "manager";
        // The manager's latest attempt counts as a success because Open logged the manager in
        // moments ago.
        window.DateComboBox.SelectedItem = window.DateComboBox.Items.Cast<DateTime>().Max();
        Assert.Equal("Успешно", window.SuccessLoginTextBlock.Text);
    }

    [AvaloniaFact]
    public void ViewApplicantShowsTheChosenApplicantWithSpecialty()
    {
        var window = Open<ViewApplicantWindow>("ViewApplicantButton");

        // The combo item puts the first name before the last name, while the full-name field below
        // must show the last name first.
        window.ApplicantsComboBox.SelectedItem = "1 - Иван Петров Алексеевич";
        Press(window, "Показать абитуриента");

        Assert.Equal("Петров Иван Алексеевич", window.FIOApplicant.Text);
        Assert.Equal("1", window.КодTextBlock.Text);
        Assert.Equal("4510 123456", window.ПаспортTextBlock.Text);
        Assert.Equal("Информационные системы и программирование", window.admissionTextBlock.Text);
    }
}
