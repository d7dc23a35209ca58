/*
 * Logs in as each of the three roles and checks the header text of the role window and which
 * windows its buttons open. The opened windows are checked by type and by their position in
 * OwnedWindows, which follows the order in which the buttons were pressed.
 */
using System.Linq;
using Avalonia.Headless.XUnit;
using Xunit;
using static belnenix.Tests.TestApp;

namespace belnenix.Tests;

public class RoleWindowTests
{
    [AvaloniaFact]
    public void VolunteerSeesHeaderAndEveryStatementAndOpensSpecialties()
    {
        var volunteer = Opened<VolunteerWindow>(LogIn("volunteer", "volunteer"));

        Assert.Equal("Волкова Анна Сергеевна", volunteer.FioTextBlock.Text);
        Assert.Equal("Волонтёр", volunteer.RoleTextBlock.Text);
        // The grid must hold one row per statement, counted through ItemsSource rather than
        // through rendered rows.
        var rows = volunteer.VolunteersDataGrid.ItemsSource!.Cast<object>().Count();
        Assert.Equal(Db().Statements.Count(), rows);

        Press(volunteer, "InfoSpecialtyButton");
        Assert.IsType<BlankWindow>(Assert.Single(volunteer.OwnedWindows));
    }

    [AvaloniaFact]
    public void WorkerOpensAcceptStatementAndPersonalFileWindows()
    {
        var worker = Opened<WorkerWindow>(LogIn("worker", "worker"));
        // Only the role text is checked for the worker, not the full name.
        Assert.Equal("Сотрудник приёмной комиссии", worker.RoleTextBlock.Text);

        Press(worker, "Принять заявление");
        Press(worker, "Сформировать личное дело");

        // Index 0 is the window from the first press, because OwnedWindows keeps the order in
        // which windows were opened.
        Assert.IsType<AcceptStatementWindow>(worker.OwnedWindows[0]);
        Assert.IsType<FormPersonalFileWindow>(worker.OwnedWindows[1]);
    }

    [AvaloniaFact]
    public void ManagerSeesHeaderAndOpensHistoryAndTheFiveManagerWindows()
    {
        var manager = Opened<ManagerWindow>(LogIn("manager", "manager"));
        Assert.Equal("Морозова Ирина Петровна", manager.FioTextBlock.Text);
        Assert.Equal("Начальник приёмной комиссии", manager.RoleTextBlock.Text);

        // HistoryButton opens the belnenix HistoryWindow and LoginHistoryButton opens the Manager
        // one, so two history windows of different types end up owned.
        foreach (var button in new[] { "HistoryButton", "AcceptStatementButton", "CreateApplicantButton",
                     "FormPersonalFileButton", "LoginHistoryButton", "ViewApplicantButton" })
            Press(manager, button);

        Assert.Equal(new[] { typeof(HistoryWindow), typeof(Manager.AcceptStatementWindow),
                typeof(Manager.CreateApplicantWindow), typeof(Manager.FormPersonalFileWindow),
                typeof(Manager.HistoryWindow), typeof(Manager.ViewApplicantWindow) },
            manager.OwnedWindows.Select(w => w.GetType()));
    }
}
