using UnityEngine;
using UnityEngine.UI;

// The spider's speech text above its head. Only the text is hidden, so the spider still finds this
public class WorldTextBox : MonoBehaviour
{
	private Text textBox;

	void Awake()
	{
		textBox = GetComponentInChildren<Text> ();
	}

	public void ShowTextBox(string key)
	{
		textBox.text = TextDefinitions.UI_TEXT [key];
		textBox.enabled = true;
	}

	public void HideTextBox()
	{
		textBox.enabled = false;
	}
}
