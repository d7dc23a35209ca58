using System;
using System.Collections.Generic;

namespace belnenix.Models;

/// <summary>
/// Applicant record; Code is entered by staff and separate from the database Id.
/// </summary>
public partial class Applicant
{
    public int Id { get; set; }

    public string Firstname { get; set; } = null!;

    public string Lastname { get; set; } = null!;

    public string? Patronymic { get; set; }

    public int Code { get; set; }

    public string Passport { get; set; } = null!;

    /// <summary>
    /// Optional, so a record may be saved without it.
    /// Nullable date of birth; the file window prints it in the email block.
    /// </summary>
    public DateTime? Date { get; set; }

    public string Address { get; set; } = null!;

    public string? Email { get; set; }

    public string Phone { get; set; } = null!;

    /// <summary>
    /// Applications filed by this applicant; empty, not null, for a new record.
    /// Statements link here through Statement.ApplicantCode.
    /// </summary>
    public virtual ICollection<Statement> Statements { get; set; } = new List<Statement>();
}
