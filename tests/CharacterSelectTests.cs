/*
 * Plays the CharacterSelect scene through the shared test host. Each test waits in
 * WaitForTheBirthday until the girl can be chosen and the birthday form is offered, then fills the
 * month, day and year dropdowns and submits them. The first two tests set the dropdowns by command
 * and check the stored name or the refusal of a date. The third does everything through a
 * plugged-in controller: CursorTo steers the on-screen cursor, and PickWithController scrolls an
 * opened list until the wanted item is active.
 */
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
        // Before the girl is clicked, the Ananse panel must still be hidden and the third
        // character line fully faded in, with alpha 1 or more.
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
        // This is read with no frame after the click, so the name is stored inside the submit
        // click itself.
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
        // A refused date leaves the submit button interactable, so the form can be sent again with
        // another day.
        Assert.True(Host.Find("SubmitBirthday").GetComponent<Button>().interactable);
        Host.Command("pick DayDropdown 0");
        Play.Click("Canvas/CharacterSelectPanel/SubmitBirthday");
        Assert.False(Host.Find("NameController").GetComponent<CalculateName>().validName);
    }

    // The left stick moves the controller cursor onto a point of the screen.
    static void CursorTo(Vector3 at)
    {
        Transform cursor = Host.Find("CursorObject").transform;
        // The loop stops on an exact match or after 300 frames. Each axis tilts by a tenth of the
        // remaining distance, clamped to full tilt: 50 away gives 1, and 4 away gives 0.4, so the
        // cursor eases onto the point.
        for (int i = 0; i < 300 && cursor.position != at; i++)
        {
            Input.SetAxis("LeftJoystickX", Mathf.Clamp((at.x - cursor.position.x) / 10, -1, 1));
            Input.SetAxis("LeftJoystickY", -Mathf.Clamp((at.y - cursor.position.y) / 10, -1, 1));
            Engine.Frame();
        }
        // The axes are zeroed so the cursor stops drifting in later frames.
        Input.SetAxis("LeftJoystickX", 0);
        Input.SetAxis("LeftJoystickY", 0);
    }

    // Opens the dropdown with the cursor, scrolls its list with the right stick until `shown` is in it, presses `item`.
    static void PickWithController(string dropdown, string shown, string item)
    {
        CursorTo(Host.Find(dropdown).transform.position);
        Host.Press("Interact");
        Input.SetAxis("RightJoystickY", 1);
        // GameObject.Find sees only active objects, and the open list deactivates the items
        // scrolled out of view. Finding the item therefore means the stick has scrolled it in, and
        // the path relies on the list and item names that Dropdown.Show gives.
        Play.Until(() => GameObject.Find(dropdown + "/Dropdown List/" + shown) != null, 5, shown + " in the list");
        Input.SetAxis("RightJoystickY", 0);
        CursorTo(GameObject.Find(dropdown + "/Dropdown List/" + item).transform.position);
        Host.Press("Interact");
    }

    [Fact]
    public void TheControllerCursorAndRightStickPickTheBirthday()
    {
        Play.Start("CharacterSelect");
        WaitForTheBirthday();
        Input.PlugController(true);
        PickWithController("MonthDropdown", "Item 12: December", "Item 12: December");
        PickWithController("DayDropdown", "Item 25: 25", "Item 19: 19");   // the list lies over the submit button
        PickWithController("YearDropdown", "Item 51: 2000", "Item 51: 2000");
        CursorTo(Host.Find("SubmitBirthday").transform.position);
        Host.Press("Interact");
        Assert.Equal("Abenaa", PlayerPrefs.GetString("name"));   // 19 December 2000 was a Tuesday
    }
}
