/*
 * Drives the belnenix-namespace admission windows in the headless app and checks what they write,
 * reading it back through fresh contexts from Db(). Each test shows a window, sets control values
 * directly, presses buttons with Press, then queries the database, so assertions rest on saved
 * rows rather than on window state. The database is shared across tests, so tests count rows
 * before acting or take codes above the current maximum. This keeps the assertions true however
 * many rows already exist. Opening checks look at OwnedWindows, so the window under test must be
 * shown first.
 */
using System;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Threading;
using Avalonia.VisualTree;
using belnenix.Models;
using Xunit;
using static belnenix.Tests.TestApp;

namespace belnenix.Tests;

/// <summary>
/// 001's windows in namespace belnenix, as the worker and manager windows open them.
/// </summary>
public class AdmissionWindowsTests
{
    /// <summary>
    /// Running queued dispatcher jobs after Show lets work the window posts to the UI thread while
    /// opening, such as filling lists, finish before the test reads its controls.
    /// </summary>
    private static T Show<T>(T window) where T : Window
    {
        window.Show();
        Dispatcher.UIThread.RunJobs();
        return window;
    }

    /// <summary>
    /// Gives every required field a valid value and varies only the first name, so callers can tell
    /// their saved rows apart; the picker date is midnight UTC and is expected to come back as that
    /// calendar date.
    /// </summary>
    private static void Fill(CreateApplicantWindow form, string firstName)
    {
        form.FirstNameTextBox.Text = firstName;
        form.LastNameTextBox.Text = "Орлов";
        form.PatronymicTextBox.Text = "Викторович";
        form.DatePicker.SelectedDate = new DateTimeOffset(2008, 5, 17, 0, 0, 0, TimeSpan.Zero);
        form.PassportTextBox.Text = "4515 777888";
        form.AddressTextBox.Text = "г. Тула";
        form.EmailTextBox.Text = "orlov@example.com";
        form.PhoneNumberTextBox.Text = "+79005550000";
    }

    /// <summary>
    /// Two selected specialties must give two statements numbered as specialty code, hyphen and
    /// applicant Code, while each statement's ApplicantCode stores the applicant's Id; non-numeric
    /// points text is expected to be stored as null rather than block the save.
    /// </summary>
    [AvaloniaFact]
    public void AcceptStatementWritesOneStatementPerSpecialtyReadBackInPersonalFile()
    {
        using var db = Db();
        // Taking the current maximum Code plus 100 gives a Code no existing applicant has.
        var applicant = new Applicant
        {
            Firstname = "Олег", Lastname = "Титов", Code = db.Applicants.Max(a => a.Code) + 100,
            Passport = "4500 000001", Address = "г. Омск", Phone = "+79000000001"
        };
        db.Applicants.Add(applicant);
        db.SaveChanges();
        var window = Show(new AcceptStatementWindow());

        // The combo box holds codes as text, so a Code of 12 is selected as "12".
        window.AcceptApplicantComboBox.SelectedItem = applicant.Code.ToString();
        window.AcceptSpecialtyListBox.SelectedItems!.Add("ЭБУ");
        window.AcceptSpecialtyListBox.SelectedItems.Add("ССА");
        window.PassportCheckBox.IsChecked = true;
        window.PointsTextBox.Text = "много";
        Press(window, "Сформировать заявления");

        // A fresh context sees what the window saved rather than entities tracked by the context
        // above; rows are matched on Id because that is what ApplicantCode holds.
        var saved = Db().Statements.Where(s => s.ApplicantCode == applicant.Id).ToList();
        // Sorting the personal numbers removes any dependence on the order in which the window
        // saved the two specialties.
        Assert.Equal(new[] { $"ССА-{applicant.Code}", $"ЭБУ-{applicant.Code}" },
            saved.Select(s => s.PersonalNumber).OrderBy(n => n));
        Assert.All(saved, s =>
        {
            Assert.True(s.Passport);
            Assert.False(s.Diploma);
            Assert.Null(s.Points);
            Assert.Equal(DateOnly.FromDateTime(DateTime.Now), s.SubmissionDate);
        });
        var specialtyId = Db().Specialties.Single(s => s.Code == "ЭБУ").Id;
        Assert.Contains(saved, s => s.ApplicantSpeciality == specialtyId);

        // An unshown personal-file window is used, so its list is expected to be filled at
        // construction; its rows show the applicant's Code as text even though the statement
        // stores the Id.
        var rows = new FormPersonalFileWindow().StatementListBox.ItemsSource!
            .Cast<FormPersonalFileWindow.StatementPresenter>();
        Assert.Contains(rows, r => r.PersonalNumber == $"ЭБУ-{applicant.Code}"
                                   && r.ApplicantCode == applicant.Code.ToString() && r.ApplicantSpecialty == "ЭБУ");
    }

    /// <summary>
    /// With no applicant chosen the window must write nothing; comparing totals works whatever rows
    /// other tests left behind.
    /// </summary>
    [AvaloniaFact]
    public void AcceptStatementWithoutApplicantSavesNothing()
    {
        var before = Db().Statements.Count();
        var window = Show(new AcceptStatementWindow());

        window.AcceptSpecialtyListBox.SelectedItems!.Add("ИСП");
        Press(window, "Сформировать заявления");

        Assert.Equal(before, Db().Statements.Count());
    }

    /// <summary>
    /// The form pre-fills the next Code as the current maximum plus one: if the highest Code is 41,
    /// the box must read "41" plus one, that is "42".
    /// </summary>
    [AvaloniaFact]
    public void CreateApplicantOffersNextCodeSavesAndCloses()
    {
        var form = Show(new CreateApplicantWindow());
        var code = Db().Applicants.Max(a => a.Code) + 1;
        Assert.Equal(code.ToString(), form.CodeTextBox.Text);

        Fill(form, "Глеб");
        Press(form, "SaveButton");

        var saved = Db().Applicants.Single(a => a.Code == code);
        Assert.Equal("Глеб", saved.Firstname);
        // The picker's DateTimeOffset must be saved as a DateTime at midnight of the same day.
        Assert.Equal(new DateTime(2008, 5, 17), saved.Date);
        // A successful save closes the form, so IsVisible turns false.
        Assert.False(form.IsVisible);
    }

    /// <summary>
    /// Two saves fail in one window: first a whitespace-only address, which must count as blank,
    /// then a restored address with a non-numeric code; neither may add a row and the form stays
    /// open for correction.
    /// </summary>
    [AvaloniaFact]
    public void CreateApplicantWithBlankFieldOrWordCodeSavesNothingAndStaysOpen()
    {
        var before = Db().Applicants.Count();
        var form = Show(new CreateApplicantWindow());

        Fill(form, "Глеб");
        form.AddressTextBox.Text = "  ";
        Press(form, "SaveButton");
        form.AddressTextBox.Text = "г. Тула";
        form.CodeTextBox.Text = "семь";
        Press(form, "SaveButton");

        Assert.Equal(before, Db().Applicants.Count());
        Assert.True(form.IsVisible);
    }

    [AvaloniaFact]
    public void PersonalFileShowsEveryStatementFiltersByCodeAndReadsDaNet()
    {
        var window = Show(new FormPersonalFileWindow());
        // Unfiltered, the list holds one row per statement in the database.
        Assert.Equal(Db().Statements.Count(), window.StatementListBox.ItemCount);

        window.ApplicantCodeListComboBox.SelectedItem = "2";
        // Lets the filtered list rebuild and render its item containers before the visual tree is
        // searched below.
        Dispatcher.UIThread.RunJobs();

        var rows = window.StatementListBox.ItemsSource!.Cast<FormPersonalFileWindow.StatementPresenter>().ToList();
        Assert.NotEmpty(rows);
        Assert.All(rows, r => Assert.Equal("2", r.ApplicantCode));
        // Boolean columns are checked on the rendered TextBlocks, which must show Да or Нет and
        // never the raw True.
        var shown = window.StatementListBox.GetVisualDescendants().OfType<TextBlock>().Select(t => t.Text).ToList();
        Assert.Contains("Да", shown);
        Assert.Contains("Нет", shown);
        Assert.DoesNotContain("True", shown);

        Press(window, "ViewApplicantButton");
        // The view button must open exactly one owned window, of the applicant viewer type.
        Assert.IsType<ViewApplicantWindow>(Assert.Single(window.OwnedWindows));
    }

    /// <summary>
    /// After a save in the child form, the viewer's list must grow by one, so it has to reload
    /// after that save and not only when it first opens.
    /// </summary>
    [AvaloniaFact]
    public void ViewApplicantListsEveryApplicantAndReloadsAfterAdding()
    {
        var window = Show(new ViewApplicantWindow());
        var before = Db().Applicants.Count();
        Assert.Equal(before, window.ApplicantListBox.ItemCount);

        Press(window, "CreateApplicantWindowButton");
        // Opened takes the last owned window of the type, which is the form this press just
        // opened.
        var form = Opened<CreateApplicantWindow>(window);
        Fill(form, "Лев");
        Press(form, "SaveButton");
        Dispatcher.UIThread.RunJobs();

        Assert.Equal(before + 1, window.ApplicantListBox.ItemCount);
    }

    [AvaloniaFact]
    public void HistoryShowsEveryAttemptAndFiltersByLoginAndDay()
    {
        // Two rows with fixed past timestamps give the filters known targets: a failed worker
        // attempt at 09:30 on one day and a successful volunteer attempt on the next day.
        using (var db = Db())
        {
            db.EmployeesHistories.Add(new EmployeesHistory
                { Employee = db.Employees.Single(e => e.Login == "worker"), LastLogin = new DateTime(2020, 1, 1, 9, 30, 0), SuccessLogin = false });
            db.EmployeesHistories.Add(new EmployeesHistory
                { Employee = db.Employees.Single(e => e.Login == "volunteer"), LastLogin = new DateTime(2020, 1, 2), SuccessLogin = true });
            db.SaveChanges();
        }
        var window = Show(new HistoryWindow());
        Assert.Equal(Db().EmployeesHistories.Count(), window.HistoryListBox.ItemCount);

        window.LoginComboBox.SelectedItem = "worker";
        // The date combo holds full timestamps, and the rows are compared on the date part only.
        window.DateComboBox.SelectedItem = new DateTime(2020, 1, 1, 9, 30, 0);

        var rows = window.HistoryListBox.ItemsSource!.Cast<HistoryWindow.HistoryPresenter>().ToList();
        Assert.NotEmpty(rows);
        Assert.All(rows, r => Assert.Equal(("worker", new DateTime(2020, 1, 1)), (r.Login, r.LastLogin!.Value.Date)));
        // The failed attempt must appear with its result shown as text, not as a boolean.
        Assert.Contains(rows, r => r.SuccessLogin == "Не успешно");

        // Switching the login while the worker's date stays selected leaves no matching rows, so
        // the list empties.
        window.LoginComboBox.SelectedItem = "volunteer";
        Assert.Equal(0, window.HistoryListBox.ItemCount);
    }
}
