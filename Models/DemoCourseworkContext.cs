/*
 * Entity Framework Core context over a PostgreSQL database through Npgsql, exposing six entity
 * sets. OnConfiguring sets the provider and connection for each new instance. OnModelCreating adds
 * the collation, the extensions, the two Statement relations and two column types, then hands the
 * builder to OnModelCreatingPartial, which another part of the class may implement.
 */
using Microsoft.EntityFrameworkCore;

namespace belnenix.Models;

public partial class DemoCourseworkContext : DbContext
{

    public virtual DbSet<Applicant> Applicants { get; set; }

    public virtual DbSet<Employee> Employees { get; set; }

    public virtual DbSet<EmployeesHistory> EmployeesHistories { get; set; }

    public virtual DbSet<Position> Positions { get; set; }

    public virtual DbSet<Specialty> Specialties { get; set; }

    public virtual DbSet<Statement> Statements { get; set; }

    /// <summary>
    /// Connection settings are fixed here, so every context in the app uses the same database.
    /// </summary>
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        optionsBuilder.UseNpgsql("User ID=postgres;Password=YOUR_PASSWORD;Server=localhost;Port=5432;Database=demo_coursework;Integrated Security=true;Pooling=true;");
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Collation and extensions are part of the model and show up in migrations built from it.
        modelBuilder
            .UseCollation("ru_RU.utf8")
            .HasPostgresExtension("fuzzystrmatch")
            .HasPostgresExtension("pg_stat_statements");

        // Each Statement refers to at most one Applicant and one Specialty through nullable int
        // keys; the inverse collections let an applicant or a specialty list its statements.
        modelBuilder.Entity<Statement>(entity =>
        {
            entity.HasOne(s => s.ApplicantCodeNavigation).WithMany(a => a.Statements)
                .HasForeignKey(s => s.ApplicantCode);
            entity.HasOne(s => s.ApplicantSpecialityNavigation).WithMany(sp => sp.Statements)
                .HasForeignKey(s => s.ApplicantSpeciality);
        });
        // This maps the column to plain timestamp rather than the provider's default timestamptz,
        // so the value is stored without a time zone.
        modelBuilder.Entity<EmployeesHistory>().Property(h => h.LastLogin).HasColumnType("timestamp without time zone");
        // The column holds only a calendar date.
        modelBuilder.Entity<Applicant>().Property(a => a.Date).HasColumnType("date");
        
        OnModelCreatingPartial(modelBuilder);
    }

    partial void OnModelCreatingPartial(ModelBuilder modelBuilder);
}
