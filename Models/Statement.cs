/*
 * An applicant's statement holding a personal number, submission date and time, nullable passport
 * and diploma flags and points. It links to an applicant and a specialty through nullable ids and
 * navigations.
 */
using System;

namespace belnenix.Models;

public class Statement
{
    public int Id { get; set; }

    public string? PersonalNumber { get; set; }

    public DateOnly? SubmissionDate { get; set; }

    public TimeOnly? SubmissionTime { get; set; }

    public int? ApplicantCode { get; set; }

    public int? ApplicantSpeciality { get; set; }

    public bool? Passport { get; set; }

    public bool? Diploma { get; set; }

    public int? Points { get; set; }

    public virtual Applicant? ApplicantCodeNavigation { get; set; }

    public virtual Specialty? ApplicantSpecialityNavigation { get; set; }
}
