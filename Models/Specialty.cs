/*
 * Study specialty with an optional code, title, places, education form and cost, plus the
 * statements filed for it.
 */
using System.Collections.Generic;

namespace belnenix.Models;

public class Specialty
{
    public int Id { get; set; }

    public string? Code { get; set; }

    public string Title { get; set; } = null!;

    public int Places { get; set; }

    public string EducationForm { get; set; } = null!;

    public int Cost { get; set; }

    public virtual ICollection<Statement> Statements { get; set; } = new List<Statement>();
}
