using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class CharacterSelectTests
{
    static Text Texts(string path) => Host.Find(path).GetComponent<Text>();

    static void WaitForTheBirthday()
    {
        Play.Until(() => Host.Find("GirlButton").GetComponent<Button>().interactable, 200, "the girl to be offered");
        Assert.False(Host.Find("AnansePanel").activeSelf);
        Assert.True(Texts("Character Text 3").color.a >= 1);
        Play.Click("Canvas/CharacterSelectPanel/GirlButton");
        Play.Until(() => Host.Find("SubmitBirthday").GetComponent<Button>().interactable, 60, "the birthday to be asked");
    }

    [Fact]
    public void TheGirlsBirthdayGivesHerAkanNameAndTheAdventureBegins()
    {
        Play.Start("CharacterSelect");
        WaitForTheBirthday();
        Assert.False(Host.Find("Boy").activeSelf);
        Host.Command("pick MonthDropdown 3");   // March
        Host.Command("pick DayDropdown 18");    // 18
        Host.Command("pick YearDropdown 62");   // 2011: 18 March 2011 was a Friday
        Play.Click("Canvas/CharacterSelectPanel/SubmitBirthday");
        Assert.Equal("Afua", PlayerPrefs.GetString("name"));
        Play.Until(() => Host.Find("BeginAdventure").GetComponent<Button>().interactable, 60, "begin the adventure");
        Play.Click("Canvas/CharacterSelectPanel/BeginAdventure");
        Play.Until(() => Play.Scene == "Village", 10, "the Village");
    }

    [Fact]
    public void ADateThatDoesNotExistIsRefused()
    {
        Play.Start("CharacterSelect");
        WaitForTheBirthday();
        Host.Command("pick MonthDropdown 2");
        Host.Command("pick DayDropdown 30");
        Host.Command("pick YearDropdown 50");
        Play.Click("Canvas/CharacterSelectPanel/SubmitBirthday");
        Engine.Run(1);
        Assert.False(Host.Find("NameController").GetComponent<CalculateName>().validName);
        Assert.True(Host.Find("SubmitBirthday").GetComponent<Button>().interactable);
        Host.Command("pick DayDropdown 0");
        Play.Click("Canvas/CharacterSelectPanel/SubmitBirthday");
        Assert.False(Host.Find("NameController").GetComponent<CalculateName>().validName);
    }

    [Fact]
    public void TheRightStickScrollsAnOpenDropdownList()
    {
        Play.Start("CharacterSelect");
        WaitForTheBirthday();
        Input.PlugController(true);
        Play.Click("Canvas/CharacterSelectPanel/DayDropdown");
        Engine.Frame();
        Scrollbar bar = Host.Find("DayDropdown/Dropdown List/Scrollbar").GetComponent<Scrollbar>();
        float before = bar.value;
        Input.SetAxis("RightJoystickY", 1);
        Engine.Run(1);
        Assert.True(bar.value > before);
    }
}
