/*
 * One login history record: optional employee, last login time and nullable success flag.
 */
using System;

namespace belnenix.Models;

public class EmployeesHistory
{
    public int Id { get; set; }

    public int? EmployeeId { get; set; }

    public DateTime? LastLogin { get; set; }

    public bool? SuccessLogin { get; set; }

    public virtual Employee? Employee { get; set; }
}
