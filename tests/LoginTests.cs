using System.Linq;
using Avalonia.Headless.XUnit;
using Xunit;
using static belnenix.Tests.TestApp;

namespace belnenix.Tests;

public class LoginTests
{
    private static (MainWindow window, int rowsBefore) LogIn(string login, string password)
    {
        var rowsBefore = Db().EmployeesHistories.Count();
        var window = new MainWindow();
        window.Show();
        window.LoginTextBox.Text = login;
        window.PasswordTextBox.Text = password;
        Press(window, "Вход");
        return (window, rowsBefore);
    }

    [AvaloniaFact]
    public void RightPasswordOpensThePositionWindowAndLogsSuccess()
    {
        var (window, _) = LogIn("manager", "manager");

        Assert.IsType<ManagerWindow>(Assert.Single(window.OwnedWindows));
        var last = Db().EmployeesHistories.OrderBy(h => h.Id).Last();
        Assert.Equal(Db().Employees.Single(e => e.Login == "manager").Id, last.EmployeeId);
        Assert.True(last.SuccessLogin);
    }

    [AvaloniaFact]
    public void WrongPasswordLogsFailureAndOpensNothing()
    {
        var (window, _) = LogIn("worker", "wrong");

        Assert.Empty(window.OwnedWindows);
        var last = Db().EmployeesHistories.OrderBy(h => h.Id).Last();
        Assert.Equal(Db().Employees.Single(e => e.Login == "worker").Id, last.EmployeeId);
        Assert.False(last.SuccessLogin);
    }
}
