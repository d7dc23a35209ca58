/*
 * Staff member entity with names, login, password, logo, an optional position and the login
 * history records.
 */
using System.Collections.Generic;

namespace belnenix.Models;

public class Employee
{
    public int Id { get; set; }

    public int? PositionId { get; set; }

    public string Firstname { get; set; } = null!;

    public string Lastname { get; set; } = null!;

    public string? Patronymic { get; set; }

    public string Login { get; set; } = null!;

    public string Password { get; set; } = null!;

    public string Logo { get; set; } = null!;

    /// <summary>
    /// Starts empty, so a new employee never has a null history collection.
    /// </summary>
    public virtual ICollection<EmployeesHistory> EmployeesHistories { get; set; } = new List<EmployeesHistory>();

    public virtual Position? Position { get; set; }
}
