using Avalonia.Controls;
using Avalonia.Interactivity;
using belnenix.Models;
using System;

namespace belnenix.Manager;

public partial class CreateApplicantWindow : Window
{
    public CreateApplicantWindow()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Counter shown in the code box after each save; starts at 0, so the first save shows 1.
    /// </summary>
    public int code_prew; // Создание номера для заявок

    /// <summary>
    /// Validates fields in order and stops at the first failure with its own message.
    /// </summary>
    public async void CreateApplicant_OnClick(object sender, RoutedEventArgs e) // Создание заявки
    {
        using var context = new DemoCourseworkContext(); // Подключение базы данных
        
        // Проверка имени на null
        if (FirstnameTextBox.Text.Length == 0 || FirstnameTextBox.Text.Length < 2)
        {
            // Length under 2 already covers length 0; a null Text would throw before the check.
            await Dialog.ShowDialog("Ошибка", "Пожалуйста,введите имя", this);
            return;
        }
        
        // Проверка фамилии на null
        if (LastnameTextBox.Text.Length == 0 || LastnameTextBox.Text.Length < 4)
        {
            // Last name needs at least 4 characters.
            await Dialog.ShowDialog("Ошибка", "Пожалуйста, введите фамилию", this);
            return;  
        }
        
        // Проверка отчества на null
        if (PatronymicTextBox.Text.Length == 0 || PatronymicTextBox.Text.Length < 2)
        {
            // Patronymic needs at least 2 characters, though the model allows it to be null.
            await Dialog.ShowDialog("Ошибка", "Пожалуйста, введите отчество", this);
            return;   
        }
        
        // Проверка кода на null
        if (CodeMaskedTextBox.Text.Length == 0 || CodeMaskedTextBox.Text.Length < 3 || !int.TryParse(CodeMaskedTextBox.Text, out var code))   
        {
            // Code needs at least 3 characters and must be a whole number.
            await Dialog.ShowDialog("Ошибка", "Пожалуйста, введите код", this);
            return;   
        }
        
        // Проверка паспорта на null
        if (PassportTextBox.Text.Length == 0)  
        {
            await Dialog.ShowDialog("Ошибка", "Пожалуйста, введите паспорт", this);
            return;   
        }
        
        // Проверка даты на null
        if (DateTextBox.Text.Length == 0 || !DateTime.TryParse(DateTextBox.Text, out var date))
        {
            // The date must be readable in the current culture.
            await Dialog.ShowDialog("Ошибка", "Пожалуйста, введите дату", this);
            return;   
        }

        // Проверка адреса на null
        if (AddressTextBox.Text.Length == 0)
        {
            await Dialog.ShowDialog("Ошибка", "Пожалуйста, введите адрес", this);
            return;   
        }
        
        // Проверка почты на null
        if (EmailTextBox.Text.Length == 0)
        {
            await Dialog.ShowDialog("Ошибка", "Пожалуйста, введите email", this);
            return;   
        }
        
        // Проверка телефона на null
        if (PhoneTextBox.Text.Length == 0)
        {
            await Dialog.ShowDialog("Ошибка", "Пожалуйста, введите телефон", this);
            return;   
        }

        var application = new Applicant // Класс создания заявок
        {
            Firstname = FirstnameTextBox.Text,
            Lastname = LastnameTextBox.Text,
            Patronymic = PatronymicTextBox.Text,

            Code = code,
            Passport = PassportTextBox.Text,
            Date = date,
            
            Address = AddressTextBox.Text,
            Email = EmailTextBox.Text,
            Phone = PhoneTextBox.Text
        };

        // Id is left at 0 so the database assigns it on save.
        context.Applicants.Add(application); // Добавление в бд
        await context.SaveChangesAsync(); // Сохранение
        
        // Runs only after a successful save, so a failed save leaves the code box unchanged.
        code_prew++; // Номер
        CodeMaskedTextBox.Text = code_prew.ToString(); // Номер в формате строки

        await Dialog.ShowDialog("Успешно", "Заявка успешно создана!", this);
    }
}
