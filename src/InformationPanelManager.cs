/*
 * Fills a paged information panel for one topic at a time: title, body text, page counter,
 * picture, and next/previous buttons. SetInformationType chooses the topic and resets to page one,
 * and SetInformationText then draws that page. The page buttons step CurrentPage up or down and
 * redraw the text, counter and image. The static tables NumPages, InformationTitles and
 * InformationTextStrings are indexed by the InformationType value. Body text comes from
 * TextDefinitions.UI_TEXT, using keys built from those tables and the page number.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InformationPanelManager : MonoBehaviour {

    /// <summary>
    /// The values serve as indexes into the three static tables at the bottom, so their order must
    /// match those arrays' entries.
    /// </summary>
    public enum InformationType
    {
        NONE,
        YAM,
        HORNETS
    }

    public GameObject InformationPanel;

    public GameObject InformationTitle;
    public GameObject InformationText;
    public GameObject NumPageText;

    public GameObject NextPageButton;
    public GameObject PreviousPageButton;


    public Image InformationImage;
    public Canvas MainCanvas;
    public List<Sprite> InformationImages;



    public InformationType CurrentInformationType;
    /// <summary>
    /// One-based page number, combined with the topic to build text keys, image names and the
    /// "page/total" counter.
    /// </summary>
    public int CurrentPage = 1;
	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Expects SetInformationType to have run first. TextToSet is a UI_TEXT key, not the text
    /// shown.
    /// </summary>
    public void SetInformationText(string TextToSet)
    {
        UpdatePageButtons();

        if (InformationTitle.GetComponent<Text>() != null)
        {
            InformationTitle.GetComponent<Text>().text = InformationTitles[(int)CurrentInformationType];
        }

        if (InformationText.GetComponent<Text>() != null)
        {
            InformationText.GetComponent<Text>().text = TextDefinitions.UI_TEXT[TextToSet];
        }

        if (NumPageText.GetComponent<Text>() != null)
        {
            // For example, YAM on page 1 shows "1/2".
            NumPageText.GetComponent<Text>().text = CurrentPage.ToString() + "/" + NumPages[(int)CurrentInformationType].ToString();
        }

        if (InformationImage.GetComponent<Image>() != null)
        {
            InformationImage.GetComponent<Image>().sprite = InformationImages[RetrieveInformationImageIndex()];
        }
    }

    /// <summary>
    /// Resets only the body text and the topic to NONE. CurrentPage, title, counter, image and
    /// buttons keep their last values.
    /// </summary>
    public void ClearInformationText()
    {
        if (InformationText.GetComponent<Text>() != null)
        {
            InformationText.GetComponent<Text>().text = string.Empty;
        }
        CurrentInformationType = InformationType.NONE;
    }

    /// <summary>
    /// Casts the int straight to InformationType, so it must be 0, 1 or 2 to index the static
    /// tables. It also restarts at page 1.
    /// </summary>
    public void SetInformationType(int InfoType)
    {
        CurrentInformationType = (InformationType)InfoType;
        CurrentPage = 1;
    }

    public void GetNextPageInformation()
    {
        CurrentPage += 1;
        // The key is the topic prefix plus the page, e.g. YAM moving to page 2 gives
        // "YAMS_INFORMATION_PAGE2". The page buttons are not refreshed here.
        string TextCode = InformationTextStrings[(int)CurrentInformationType] + CurrentPage.ToString();

        if (InformationText.GetComponent<Text>() != null)
        {
            InformationText.GetComponent<Text>().text = TextDefinitions.UI_TEXT[TextCode];
        }

        if (NumPageText.GetComponent<Text>() != null)
        {
            NumPageText.GetComponent<Text>().text = CurrentPage.ToString() + "/" + NumPages[(int)CurrentInformationType].ToString();
        }

        if (InformationImage.GetComponent<Image>() != null)
        {
            InformationImage.GetComponent<Image>().sprite = InformationImages[RetrieveInformationImageIndex()];
        }
    }

    public void GetPreviousPageInformation()
    {
        CurrentPage -= 1;
        // Same key scheme as GetNextPageInformation, e.g. YAM going back to page 1 gives
        // "YAMS_INFORMATION_PAGE1".
        string TextCode = InformationTextStrings[(int)CurrentInformationType] + CurrentPage.ToString();

        if (InformationText.GetComponent<Text>() != null)
        {
            InformationText.GetComponent<Text>().text = TextDefinitions.UI_TEXT[TextCode];
        }

        if (NumPageText.GetComponent<Text>() != null)
        {
            NumPageText.GetComponent<Text>().text = CurrentPage.ToString() + "/" + NumPages[(int)CurrentInformationType].ToString();
        }

        if (InformationImage.GetComponent<Image>() != null)
        {
            InformationImage.GetComponent<Image>().sprite = InformationImages[RetrieveInformationImageIndex()];
        }

    }

    /// <summary>
    /// Looks for a sprite named title + "_INFO" + page, e.g. "YAMS_INFO2". If no name matches, it
    /// returns the list count, one past the last index.
    /// </summary>
    public int RetrieveInformationImageIndex()
    {
        int Counter = 0;
        foreach (Sprite IconToCheck in InformationImages)
        {
            string ImageString = InformationTitles[(int)CurrentInformationType] + "_INFO" + CurrentPage.ToString();
            if (IconToCheck.name == ImageString)
            {
                return Counter;
            }
            Counter += 1;
        }
        return Counter;
    }

    /// <summary>
    /// Middle pages show both buttons, the first page of a multi-page topic shows only Next, the
    /// last page shows only Previous, and a one-page topic shows neither. For NONE (0 pages) no
    /// branch matches, so the buttons keep their previous state.
    /// </summary>
    public void UpdatePageButtons()
    {
        if (CurrentPage > 1 && CurrentPage < NumPages[(int)CurrentInformationType])
        {
            NextPageButton.SetActive(true);
            PreviousPageButton.SetActive(true);
        }
        else if (CurrentPage == 1 && NumPages[(int)CurrentInformationType] > 1)
        {
            NextPageButton.SetActive(true);
            PreviousPageButton.SetActive(false);
        }
        else if (CurrentPage == NumPages[(int)CurrentInformationType] && NumPages[(int)CurrentInformationType] > 1)
        {
            NextPageButton.SetActive(false);
            PreviousPageButton.SetActive(true);
        }
        else if (NumPages[(int)CurrentInformationType] == 1)
        {
            NextPageButton.SetActive(false);
            PreviousPageButton.SetActive(false);
        }
    }

    /// <summary>
    /// Page count per topic, indexed by (int)InformationType.
    /// </summary>
    public static int[] NumPages = 
    {
        0,// None
        2,// Yam
        1 // Hornets
    };
    /// <summary>
    /// Title per topic, also used as the prefix of image sprite names.
    /// </summary>
    public static string[] InformationTitles = 
    {
        string.Empty,// NONE
        "YAMS",
        "HORNETS"
    };
    /// <summary>
    /// Text-key prefix per topic; the page number is appended to form a UI_TEXT key.
    /// </summary>
    public static string[] InformationTextStrings =
    {
        string.Empty,// NONE
        "YAMS_INFORMATION_PAGE",
        "HORNETS_INFORMATION_PAGE"

    };


}
