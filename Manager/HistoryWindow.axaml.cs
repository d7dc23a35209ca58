using Avalonia.Controls;
using Avalonia.Interactivity;
using belnenix.Models;
using System;
using System.Linq;

namespace belnenix.Manager;

public partial class HistoryWindow : Window // Окно истории входа
{
    /// <summary>
    /// Row of login history with the success flag rendered as text.
    /// </summary>
    public class HistoryPresenter // Отображение истории входов
    {
        public string? Login { get; set; } // Свойство обязывает класс хранить не только ссылку на экземпляр строки, 
                                   // но и мета-информацию, указывающую собственно на то, что класс содержит строку
        
        public DateTime? LastLogin { get; set; } // Индикатор даты последнего входа - DateTime
        
        public bool? SuccessLoginBool { get; set; } // Проверка успешного входа - bool
        
        /// <summary>
        /// Null counts as failed, same as false.
        /// </summary>
        public string? SuccessLogin => // Строчное значение
            SuccessLoginBool == true ? "Успешно" : "Провально"; 
        
    }
    
    /// <summary>
    /// Loads the whole history into memory and fills both filters from it.
    /// </summary>
    private void LoadData() // Загрузка информации
    {
        using var db = new DemoCourseworkContext(); // Подключение бд
        
        var historydata = db.EmployeesHistories // Таблиа истории входов
            .Select(x => new HistoryPresenter()
            {
                Login = x.Employee.Login,
                LastLogin = x.LastLogin,
                SuccessLoginBool = x.SuccessLogin,
            }).ToList();
        
        // Distinct keeps each login and each timestamp once in the drop-downs.
        LoginComboBox.ItemsSource = historydata.Select(x => x.Login).Distinct(); // Массив LoginComboBox
        DateComboBox.ItemsSource = historydata.Select(x => x.LastLogin).Distinct(); // Массив DateComboBox

        // Shows the result of the first row read, before any filter is chosen.
        var firstEntry = historydata.FirstOrDefault(); // Отображение историй с пройденным входом

        SuccessLoginTextBlock.Text = firstEntry?.SuccessLogin ?? "Ожидает ввода...";
    }
    
    /// <summary>
    /// Narrows the date list to entries of the chosen login.
    /// </summary>
    public void LoginComboBox_OnSelectionChanged(object? sender,RoutedEventArgs e) // Получение данных входов
    {
        // Проверка на null
        if(LoginComboBox.SelectedItem is null)
            return;
        
        using var db = new DemoCourseworkContext(); // Подключение бд
        
        // The Where runs after the projection, on Employee.Login; the null branch is never taken
        // after the check above.
        var historydata = db.EmployeesHistories  // Отображение истории входов
            .Select(x => new HistoryPresenter()
            {
                Login = x.Employee.Login,
                LastLogin = x.LastLogin,
                SuccessLoginBool = x.SuccessLogin,
            }).Where(x=> LoginComboBox.SelectedItem == null || x.Login == (string)LoginComboBox.SelectedItem).ToList();
        
        DateComboBox.ItemsSource = historydata.Select(x => x.LastLogin).Distinct(); // Обновить выплывающий список
    }

    /// <summary>
    /// Needs both login and date; shows the first matching row.
    /// </summary>
    public void DateComboBox_OnSelectionChanged(object? sender, RoutedEventArgs e) // Обновление данных входов
    {
        using var db = new DemoCourseworkContext(); // Подключение бд
        
        if (LoginComboBox.SelectedItem is null || DateComboBox.SelectedItem is null)
            return;
        
        // Casting SelectedItem to DateTime needs the date list to hold DateTime values; they come
        // from LastLogin.
        var historydata = db.EmployeesHistories // Отображение истории входов
            .Select(x => new HistoryPresenter()
            {
                Login = x.Employee.Login,
                LastLogin = x.LastLogin,
                SuccessLoginBool = x.SuccessLogin,
            })
            .Where(x => LoginComboBox.SelectedItem == null || x.Login == (string)LoginComboBox.SelectedItem )
            .Where(x => DateComboBox.SelectedItem == null || x.LastLogin == (DateTime)DateComboBox.SelectedItem )
            .FirstOrDefault();

        SuccessLoginTextBlock.Text = historydata?.SuccessLogin ?? "Ожидает ввода...";
    }
    
    /// <summary>
    /// Data loads right after the controls are created.
    /// </summary>
    public HistoryWindow() // Окно истории входов
    {
        InitializeComponent(); // Инициализация компонента
        LoadData();
    }
}
