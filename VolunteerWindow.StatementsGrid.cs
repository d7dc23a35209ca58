/*
 * Volunteer window whose constructor fills a data grid once with each statement's applicant code,
 * specialty number and submission date, read through a context disposed afterward.
 */
using Avalonia.Controls;
using Avalonia.Media;
using belnenix.Models;
using System.Linq;

namespace belnenix;

public partial class VolunteerWindow : Window // Окно волонтера
{
    
    public VolunteerWindow()
    {
        InitializeComponent();

        using var db = new DemoCourseworkContext(); // Подключение БД
        
        // Таблица заявлений абитуриентов
        VolunteersDataGrid.ItemsSource = db.Statements
            .Select(a => new
            {
                a.ApplicantCode,
                a.ApplicantSpeciality,
                a.SubmissionDate
            }).ToArray();
    }
}
