/*
 * Checks the login window's outcomes through LogIn and the newest EmployeesHistory row. A correct
 * password opens the role's window as an owned window and logs success. A wrong password logs a
 * failure against the employee, and an unknown login logs one with no employee. An empty login
 * writes nothing, and the last test checks that the show-password box toggles the mask character.
 */
using System.Linq;
using Avalonia.Headless.XUnit;
using belnenix.Models;
using Xunit;
using static belnenix.Tests.TestApp;

namespace belnenix.Tests;

public class LoginTests
{
    /// <summary>
    /// The highest Id is the attempt the test's own login just wrote, which holds because TestApp
    /// turns off parallel test runs.
    /// </summary>
    private static EmployeesHistory LastHistoryRow() => Db().EmployeesHistories.OrderBy(h => h.Id).Last();

    [AvaloniaFact]
    public void RightPasswordOpensThePositionWindowAndLogsSuccess()
    {
        var window = LogIn("manager", "manager");

        Assert.IsType<ManagerWindow>(Assert.Single(window.OwnedWindows));
        var last = LastHistoryRow();
        Assert.Equal(Db().Employees.Single(e => e.Login == "manager").Id, last.EmployeeId);
        Assert.True(last.SuccessLogin);
    }

    [AvaloniaFact]
    public void WrongPasswordLogsFailureAndOpensNothing()
    {
        var window = LogIn("worker", "wrong");

        Assert.Empty(window.OwnedWindows);
        var last = LastHistoryRow();
        Assert.Equal(Db().Employees.Single(e => e.Login == "worker").Id, last.EmployeeId);
        Assert.False(last.SuccessLogin);
    }

    [AvaloniaFact]
    public void UnknownLoginLogsFailureWithoutEmployee()
    {
        LogIn("nobody", "x");

        var last = LastHistoryRow();
        // An unknown login still records an attempt, with a null EmployeeId.
        Assert.Null(last.EmployeeId);
        Assert.False(last.SuccessLogin);
    }

    [AvaloniaFact]
    public void EmptyLoginWritesNothingAndOpensNothing()
    {
        // Compares totals because an empty login must be refused before any history row is
        // written.
        var rowsBefore = Db().EmployeesHistories.Count();

        var window = LogIn("", "manager");

        Assert.Empty(window.OwnedWindows);
        Assert.Equal(rowsBefore, Db().EmployeesHistories.Count());
    }

    [AvaloniaFact]
    public void ShowPasswordCheckBoxShowsAndHidesThePassword()
    {
        var window = new MainWindow();
        window.Show();

        window.ShowPasswordCheckBox.IsChecked = true;
        // A PasswordChar of '\0' turns masking off, so the password shows as typed.
        Assert.Equal('\0', window.PasswordTextBox.PasswordChar);
        window.ShowPasswordCheckBox.IsChecked = false;
        Assert.Equal('•', window.PasswordTextBox.PasswordChar);
    }
}
