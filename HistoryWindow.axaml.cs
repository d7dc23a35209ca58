/*
 * Reads every employee login-history record, with its employee's login, once in the constructor
 * and keeps it in memory. The list shows those records ordered by login time. The two combo boxes
 * offer the distinct logins and timestamps from that data. Each selection change refilters the
 * in-memory data, so the database is not queried again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Microsoft.EntityFrameworkCore;
using belnenix.Models;
using System.Collections.ObjectModel;


namespace belnenix;

public partial class HistoryWindow : Window
{
    private ObservableCollection<HistoryPresenter> history;
    private List<HistoryPresenter>? dataSourceHistory;

    public HistoryWindow()
    {
        history = new ObservableCollection<HistoryPresenter>();
        InitializeComponent();
        DataContext = this;
        using var db = new DemoCourseworkContext();

        var query = db.EmployeesHistories
            .Include(h => h.Employee);

        dataSourceHistory = query.Select(h => new HistoryPresenter
        {
            Login = h.Employee.Login,
            LastLogin = h.LastLogin,
            SuccessLoginBool = h.SuccessLogin,
        })
            .ToList();

        LoginComboBox.ItemsSource = dataSourceHistory.Select(it => it.Login).Distinct().ToList();
        // Entries with a full timestamp are kept distinct, so one day can appear several times.
        // Picking any of them filters by calendar day only, through .Date in DisplayHistory.
        DateComboBox.ItemsSource = dataSourceHistory.Select(it => it.LastLogin).Where(it => it != null).Distinct().ToList();
        // The list is bound to this collection only once; DisplayHistory replaces its contents in
        // place, so the control updates without being rebound.
        HistoryListBox.ItemsSource = history; 
        DisplayHistory();


    }


    private void DisplayHistory()
    {
        // Starts from all records, so with nothing selected in either box every record is shown.
        List<HistoryPresenter>? filteredList = dataSourceHistory;

        if (LoginComboBox.SelectedItem is string selectedLogin)
        {
            filteredList = filteredList.Where(it => it.Login == selectedLogin).ToList();
        }

        if (DateComboBox.SelectedItem is DateTime selectedDate)
        {
            // When a date is picked, entries without a LastLogin are dropped; picking 10:15 on a
            // day also keeps that day's 18:40 entries.
            filteredList = filteredList.Where(it => it.LastLogin != null && it.LastLogin.Value.Date == selectedDate.Date).ToList();
        }

        history.Clear();
        // OrderBy puts entries with a null LastLogin first.
        foreach (var data in filteredList.OrderBy(it => it.LastLogin))
        {
            history.Add(data);
        }
    }

    public class HistoryPresenter
    {
        public string Login { get; set; } = string.Empty;

        public bool? SuccessLoginBool { get; set; }
        public DateTime? LastLogin { get; set; }

        /// <summary>
        /// A null outcome shows as an empty string rather than as a failure.
        /// </summary>
        public string SuccessLogin => 
            SuccessLoginBool != null ?
            (SuccessLoginBool == true ? "Успешно" : "Не успешно") 
            : "";


    }


    public void LoginComboBox_OnSelectionChanged(object sender, RoutedEventArgs e)
    {
        DisplayHistory();
    }

    public void DateComboBox_OnSelectionChanged(object sender, RoutedEventArgs e)
    {
        DisplayHistory();
    }
}
