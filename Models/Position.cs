/*
 * Job position with a title and the employees holding it.
 */
using System.Collections.Generic;

namespace belnenix.Models;

public class Position
{
    public int Id { get; set; }

    public string Title { get; set; } = null!;

    public virtual ICollection<Employee> Employees { get; set; } = new List<Employee>();
}
