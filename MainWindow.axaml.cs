/*
 * Signs employees in by looking up the entered login in the database and comparing the stored
 * password with the typed one. Every attempt that passes the empty-input check is recorded as an
 * EmployeesHistory row marked successful or not, before any role window opens. On success the
 * employee's PositionId picks which window opens modally over this one. Two checkbox handlers
 * switch the password box between masked and plain text.
 */
using System;
using System.Linq;


using Avalonia.Controls;
using Avalonia.Interactivity;
using belnenix.Models;
using Microsoft.EntityFrameworkCore;

namespace belnenix;

public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
        
        // Masking is set here so the password is hidden from the start, matching an unchecked
        // show-password box.
        PasswordTextBox.PasswordChar = '•';
    }

    private void AuthButton_OnClick(object? sender, RoutedEventArgs e)
    {
        using (var context = new DemoCourseworkContext())
        {
            var loginText = LoginTextBox?.Text?.Trim();
            var passwordText = PasswordTextBox?.Text;

            // Login is trimmed first, so a whitespace-only login also returns here and no history
            // row is written.
            if (string.IsNullOrEmpty(loginText) || string.IsNullOrEmpty(passwordText))
            {
                return;
            }
            
            // Only the login is matched in the query; the password is compared afterwards, in
            // memory.
            var authEmployee = context.Employees.Include(e => e.Position).FirstOrDefault(e => e.Login == loginText);

            if (authEmployee != null && passwordText == authEmployee.Password)
            {
                var authHistory = new EmployeesHistory()
                {
                    EmployeeId = authEmployee.Id,
                    LastLogin = DateTime.Now,
                    SuccessLogin = true
                };
                context.EmployeesHistories.Add(authHistory);
                context.SaveChanges();

                // 1 opens VolunteerWindow, 2 ManagerWindow, 3 WorkerWindow, and any other value
                // BlankWindow, each owned by this window.
                switch (authEmployee.PositionId)
                {
                    case 1:
                        new VolunteerWindow(authEmployee).ShowDialog(this);
                        break;
                    
                    case 2:
                        new ManagerWindow(authEmployee).ShowDialog(this);
                        break;
                    
                    case 3:
                        new WorkerWindow(authEmployee).ShowDialog(this);
                        break;
                    
                    default:
                        new BlankWindow().ShowDialog(this);
                        break;
                }
            }
            else
            {
                // This branch covers an unknown login and a wrong password alike; for an unknown
                // login EmployeeId is stored as null.
                var authHistory = new EmployeesHistory()
                {
                    EmployeeId = authEmployee?.Id,
                    LastLogin = DateTime.Now,
                    SuccessLogin = false
                };
                context.EmployeesHistories.Add(authHistory);
                context.SaveChanges();
            }
        }
    }

    private void ShowPasswordCheckBox_OnCheck(object? sender, RoutedEventArgs e)
    {
        // '\0' removes the mask character so the typed text shows.
        PasswordTextBox.PasswordChar = '\0';
    }

    private void ShowPasswordCheckBox_OnUncheck(object? sender, RoutedEventArgs e)
    {
        PasswordTextBox.PasswordChar = '•';
    }
}
