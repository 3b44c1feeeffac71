/*
 * Gives the player the Akan day name of a girl born on the weekday of the birthday picked in the
 * month, day and year dropdowns. Option 0 of each dropdown is its caption (nothing picked); the
 * month is the option's index, the day and year are the option's text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CalculateName : MonoBehaviour
{
    public Dropdown MonthDropdown, DayDropdown, YearDropdown;
    public bool validName;

    // Sunday first, as DayOfWeek counts
    private static readonly string[] dayNames = { "Akosua", "Adwoa", "Abenaa", "Akua", "Yaa", "Afua", "Ama" };

    // Called by the birthday submit button
    public void Calculate()
    {
        int month = MonthDropdown.value;
        int day, year;
        if (month < 1
            || !int.TryParse(DayDropdown.options[DayDropdown.value].text, out day)
            || !int.TryParse(YearDropdown.options[YearDropdown.value].text, out year)
            || day < 1 || day > DateTime.DaysInMonth(year, month))
        {
            // Not a real date
            return;
        }
        DateTime birthday = new DateTime(year, month, day);
        PlayerPrefs.SetString("name", dayNames[(int)birthday.DayOfWeek]);
        validName = true;
    }
}
