using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Media;
using System;
using System.Collections.Generic;
using System.Linq;
using belnenix.Models; 

namespace belnenix.Manager;

public partial class AcceptStatementWindow : Window // Панель начальника приемной комиссии (окно принятие заявления)
{
    /// <summary>
    /// Filled by LoadComboBoxes from the Statements table; holds one string per statement, so an
    /// applicant with several statements appears more than once.
    /// </summary>
    public List<string> AcceptApplicantList { get; set; } // Создание нового списка для типа string
    public List<string> AcceptSpecialtyList { get; set; } // Создание нового списка для типа string

    /// <summary>
    /// Both lists are built from one query, so their items line up by position with the same
    /// statement.
    /// </summary>
    public void LoadComboBoxes() // Загрузка ComboBox
    {
        // A fresh context is created per call; each call reads the current database state.
        using var db = new DemoCourseworkContext(); // Подключение базы данных
        
        // Массив типа string
        var statementsData = db.Statements
                .Select(s => new {
                    s.ApplicantCode,
                    s.ApplicantSpeciality,
                })
                .ToArray();

        // Перезапись массива типа List (прошлый List загрушается по указанной стадии)
        AcceptApplicantList = statementsData
        .Select(s => s.ApplicantCode.ToString())
        .ToList();
        
        
        // A null ApplicantSpeciality makes ToString on the nullable int return an empty string
        // rather than throw.
        AcceptSpecialtyList = statementsData
        .Select(s => s.ApplicantSpeciality.ToString())
        .ToList();

        // The combo box items are plain numbers with no " - " separator, so Split(" - ")[0] later
        // returns the whole item.
        GrantStatementApplicantListComboBox.ItemsSource = AcceptApplicantList; // Привязка списка AcceptApplicantList к ComboBox
        GrantSpecialtyApplicantListComboBox.ItemsSource = AcceptSpecialtyList; // Привязка списка AcceptSpecialtyList к ComboBox
    }
    
    /// <summary>
    /// Handler for the accept button; both combo boxes must have a selection before any lookup
    /// runs.
    /// </summary>
    public async void AcceptStatementButton_OnClick(object sender, RoutedEventArgs e) // Принять заявление
    {
        using var db = new DemoCourseworkContext(); // Подключение базы данных
        
        // Проверка GrantStatementApplicantListComboBox на null
        if (GrantStatementApplicantListComboBox.SelectedItem is null)
        {
            // Dialog is awaited so the message closes before the handler returns.
            await Dialog.ShowDialog("Ошибка", "Не выбран код абитуриента", this);
            return;
        }

        // Проверка GrantSpecialtyApplicantListComboBox на null
        if (GrantSpecialtyApplicantListComboBox.SelectedItem is null)
        {
            await Dialog.ShowDialog("Ошибка", "Не выбрана специальность", this);
            return;
        }

        // Указываем id 
        var selectedApplicantCode = GrantStatementApplicantListComboBox.SelectedItem.ToString().Split(" - ")[0];
        
        // Ищем заявление в БД по ApplicantCode
        var statement = db.Statements.FirstOrDefault(l => l.ApplicantCode.ToString() == selectedApplicantCode);
        
        // Проверка на null
        if (statement == null)
        {
            // Shown when no statement has the selected applicant code.
            await Dialog.ShowDialog("Ошибка", "Статус заявки не проверен", this);
            return;
        }
        
        // The context tracks no changes at this point, so this call writes nothing.
        await db.SaveChangesAsync(); // Сохранение

        await Dialog.ShowDialog("Успешно", "Статус заявления принят", this); // Выводим статус заявления
    }
    
    /// <summary>
    /// Combo boxes are filled at construction, after InitializeComponent has created the named
    /// controls.
    /// </summary>
    public AcceptStatementWindow()
    {
        InitializeComponent(); // Инициализация компонента
        LoadComboBoxes(); // Загружаем ComboBox
        GrantStatementApplicantListComboBox.SelectionChanged += (_, _) => DisplayComboBoxes();
    }

    /// <summary>
    /// Selects code and specialty matching the statement found for the chosen item; does nothing
    /// when nothing is chosen.
    /// </summary>
    public void DisplayComboBoxes() // Отображение ComboBox
    {
        if (GrantStatementApplicantListComboBox.SelectedItem is null) // Проверка на null
        {
            return; 
        }

        using var db = new DemoCourseworkContext(); // Подключение базы данных

        // The selected text is computed inside the query expression, so it is read when the query
        // runs.
        var statement = db.Statements
            .FirstOrDefault(acc =>
                acc.ApplicantCode.ToString() == GrantStatementApplicantListComboBox.SelectedItem.ToString().Split(" - ")[0]);
        
        // Если по выбранному id найдено заявление по ApplicantCode, то обновляется ComboBox 
        if (statement != null)
        {
            // The lists hold the string form of the nullable ints, so the string form is selected.
            GrantStatementApplicantListComboBox.SelectedItem = statement.ApplicantCode.ToString();
            GrantSpecialtyApplicantListComboBox.SelectedItem = statement.ApplicantSpeciality.ToString();
        }
    }
}
