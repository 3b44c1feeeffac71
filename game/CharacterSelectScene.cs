// The CharacterSelect scene (build index 1): Ananse's intro texts, the girl, her birthday and name.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class CharacterSelectScene
{
    /// <summary>
    /// Index 0 is the prompt shown before a choice, so option index n is month n: January is 1,
    /// December 12.
    /// </summary>
    static readonly string[] Months = { "Month", "January", "February", "March", "April", "May", "June", "July",
        "August", "September", "October", "November", "December" };

    public static void Build()
    {
        // The canvas is built first because every panel below is parented to it.
        GameObject canvas = Canvas("Canvas");
        Transform c = canvas.transform;
        GameObject controllerObj = Obj("CharacterSelectController");
        var csc = controllerObj.AddComponent<CharacterSelectController>();

        // The Ananse panel is active at start; the character select panel below starts inactive.
        GameObject ananse = Panel("AnansePanel", c);
        csc.anansePanel = ananse;
        // The mask image starts at alpha 0, 300 by 300, near the top middle of the screen.
        csc.mask = Image("Mask", ananse.transform, "ananse_mask", 960, 800, true, 0, 300, 300);
        // Six texts stacked 50 pixels apart, from y 500 down to 250, all at alpha 0 and holding
        // keys ANANSE_TEXT1 to ANANSE_TEXT6.
        for (int i = 0; i < 6; i++)
            csc.ananseTexts.Add(Text("Ananse Text " + (i + 1), ananse.transform, "ANANSE_TEXT" + (i + 1), 960, 500 - i * 50, alpha: 0));

        GameObject select = Panel("CharacterSelectPanel", c, false);
        Transform s = select.transform;
        csc.characterSelectPanel = select;
        // Fourteen texts 40 pixels apart, from y 1000 down to 480, all invisible at start.
        for (int i = 0; i < 14; i++)
            csc.characterTexts.Add(Text("Character Text " + (i + 1), s, "CHARACTER_TEXT" + (i + 1), 960, 1000 - i * 40, alpha: 0));
        csc.girl = Image("Girl", s, "girl", 700, 300, true, 0, 200, 300);
        // Girl2 uses the same "girl" sprite as Girl, 300 pixels further left.
        csc.girl2 = Image("Girl2", s, "girl", 400, 300, true, 0, 200, 300);
        csc.boy = Image("Boy", s, "boy", 1200, 300, true, 0, 200, 300);
        csc.girlButton = Button("GirlButton", s, csc.toggleGirl, 700, 120, "Girl");
        // The boy button gets no listener. Both choice buttons start non-interactable.
        csc.boyButton = Button("BoyButton", s, null, 1200, 120, "Boy");
        csc.girlButton.interactable = csc.boyButton.interactable = false;

        GameObject nameObj = Obj("NameController");
        CalculateName calc = nameObj.AddComponent<CalculateName>();
        csc.nameController = nameObj;
        csc.MonthBackgroundImage = Image("MonthBackground", s, null, 1300, 600, false, 1, 500, 120).gameObject;
        calc.MonthDropdown = csc.MonthDropdown = Dropdown("MonthDropdown", s, 1150, 600, Months);
        // "Day" sits at index 0, so option index d is day d, from 1 to 31.
        calc.DayDropdown = Dropdown("DayDropdown", s, 1350, 600, new[] { "Day" }.Concat(Enumerable.Range(1, 31).Select(d => d.ToString())));
        // "Year" sits at index 0 followed by 77 years from 1950, so option index i is year 1949 +
        // i.
        calc.YearDropdown = Dropdown("YearDropdown", s, 1550, 600, new[] { "Year" }.Concat(Enumerable.Range(1950, 77).Select(y => y.ToString())));
        var sliders = controllerObj.AddComponent<CharacterSelectSliderControl>();
        sliders.MonthDropdown = calc.MonthDropdown.transform;
        sliders.DayDropdown = calc.DayDropdown.transform;
        sliders.YearDropdown = calc.YearDropdown.transform;

        // Listeners run in the order added: Calculate runs on the dropdowns first, then
        // togglebDayEntered. The button starts inactive and non-interactable.
        csc.submitBday = Button("SubmitBirthday", s, calc.Calculate, 1350, 500, "Submit", false);
        csc.submitBday.onClick.AddListener(csc.togglebDayEntered);
        csc.submitBday.interactable = false;
        // includeInactive is true because the submit button's object is still inactive.
        csc.continueText = csc.submitBday.GetComponentInChildren<Text>(true);
        csc.bdayText = new List<Text> { Text("BirthdayText", s, "BIRTHDAY_TEXT", 1350, 680, alpha: 0) };
        csc.beginAdventureButton = Button("BeginAdventure", s, csc.toggleBeginAdventure, 960, 60, "Begin the adventure");
        csc.beginAdventureButton.interactable = false;
        csc.beginText = csc.beginAdventureButton.GetComponentInChildren<Text>(true);
        csc.backText = Text("BackText", s, "Back", 100, 60);
        csc.loadingText = Text("LoadingText", c, "Loading...", 1700, 60, false);
        // A full-screen opaque black image laid over everything. raycastTarget is off so it never
        // swallows clicks meant for the controls beneath.
        csc.fader = Image("Fader", c, null, 960, 540, true, 1, 1920, 1080);
        csc.fader.color = Color.black;
        csc.fader.raycastTarget = false;

        // Built last, so the cursor image is added as the canvas's final child.
        EventSystem(c);
    }
}
