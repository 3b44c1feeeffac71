/*
 * Holds a speaker's lines as a list of dialogues, each a list of pages. GetNextString returns the
 * current page and advances. IsDoneTalking decides when a dialogue has ended and moves on to the
 * next one.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

//This class makes the List<string> show up as an Array in the Unity Editor
[System.Serializable]
public class ListWrapper
{
	public List<string> myList = new List<string>();
}

[ExecuteInEditMode]
public class Dialogue : MonoBehaviour {
	public bool finished = false;
	public string myName = string.Empty;
	[SerializeField]
	public List<ListWrapper> dialogs = new List<ListWrapper>();
	public int currentDialog = 0;
	public int currentPage = 0;
	int checkCount = 0;

	public void Awake()
	{
		// With ExecuteInEditMode this also runs in the editor. If no name is set it uses the
		// parent's name, and it makes sure there is at least one dialogue with one empty page.
		if(myName.CompareTo(string.Empty) == 0 && transform.parent)
		{
			myName = transform.parent.name;
		}

		if(dialogs.Count == 0)
		{
			AddNewDialogue();
		}
		currentDialog = 0;
		currentPage = 0;
	}

	public void AddNewDialogue()
	{
		dialogs.Add(new ListWrapper());
		AddNewSpeechPage(dialogs.Count-1);
	}

	public void AddNewSpeechPage(int index)
	{
		dialogs[index].myList.Add(string.Empty);
	}

	public void RemoveSpeechPage(int index)
	{
		if(dialogs[index].myList.Count > 1)
			dialogs[index].myList.RemoveAt(dialogs[index].myList.Count-1);
	}

	public void RemoveDialogue()
	{
		if(dialogs.Count > 1)
			dialogs.RemoveAt(dialogs.Count-1);
	}

	public string GetNextString()
	{
		// Stays on the last page, so further calls repeat it.
		string str = dialogs[currentDialog].myList[currentPage];

		if(currentPage < dialogs[currentDialog].myList.Count-1)
		{
			currentPage++;
		}

		return str;
	}

	//Returns true if the the current page is the last string of the current dialogue
	public bool IsDoneTalking()
	{
		bool ret = (currentPage >= (dialogs[currentDialog].myList.Count-1));

		if(ret)
		{
			// The last page must be reported twice before the dialogue rolls over. Past the final
			// dialogue, the last one replays from page 0.
			if(++checkCount > 1)
			{
				checkCount = 0;
				currentPage = 0;
				if(currentDialog < dialogs.Count-1)
				{
					currentDialog++;
				}
				// Only these three object names set finished.
				if(gameObject.name == "Clothmaker" || gameObject.name == "Drummer" || gameObject.name == "Father")
				{
					finished = true;
				}
				return true;
			}
		}

		return false;
	}

	public void Reset()
	{
		checkCount = 0;
		currentPage = 0;
	}
}
