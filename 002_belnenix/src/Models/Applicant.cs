using System;
using System.Collections.Generic;

namespace belnenix.Models;

/// <summary>
/// Applicant record; Code is entered by staff and separate from the database Id.
/// </summary>
public class Applicant
{
    public int Id { get; set; }

    public string Firstname { get; set; } = null!;

    public string Lastname { get; set; } = null!;

    public string? Patronymic { get; set; }

    public int Code { get; set; }

    public string Passport { get; set; } = null!;

    /// <summary>
    /// Nullable date of birth; the file window prints it in the email block.
    /// </summary>
    public DateTime? Date { get; set; }

    public string Address { get; set; } = null!;

    public string Email { get; set; } = null!;

    public string Phone { get; set; } = null!;

    /// <summary>
    /// Statements link here through Statement.ApplicantCode.
    /// </summary>
    public virtual ICollection<Statement> Statements { get; set; } = new List<Statement>();
}
