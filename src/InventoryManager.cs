using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

/*
* This script persists inventory data between scenes.
* Script should be present as an empty gameobject on scenes where inventory can be accessed.
*/
public class InventoryManager : MonoBehaviour
{
	/*
	** List of adinkra symbols found by player. The strings contain the name of adinkra.
	*/
	public List<string> adinkras;

	public bool firstAdinkraCollected;

	void Start () 
	{
		// Create new adinkra list
		adinkras = new List<string>();

		// Populate list from file
		load();
	}

    // Update is called once per frame
	void Update () 
	{
		
	}

	// Load inventroy data from file
	public void load()
	{
		string filePath = Application.persistentDataPath + "/inventory.txt";

		try
		{
			string line;
			StreamReader theReader = new StreamReader(filePath, System.Text.Encoding.Default);

			do
			{
				line = theReader.ReadLine();

				if (line != null)
				{
					string newString = line;

					// Add adinkra to list
					adinkras.Add(newString);

					GameObject button = null;
                    GameObject clothButton = null;

                    // Remove lock from adinkra symbol in inventory
					try {
                        button = (GameObject.Find("Inventory Panel").transform.Find("Adinkra Panel/Panel 1/Panel/" + newString + " button")).gameObject;
                        clothButton = GameObject.Find("Adinkra Cloth Game").transform.Find("Adinkra Panel/Panel/" + newString).gameObject;
                    } catch(Exception e) 
					{
						Debug.Log("Adinkra button not found");
					}
					if (button != null)
					{
						button.GetComponent<UnityEngine.UI.Button>().enabled = true;
						Destroy(button.transform.Find("Lock").gameObject);
					}
                    if (clothButton != null)
                    {
                        clothButton.GetComponent<UnityEngine.UI.Button>().enabled = true;
                        Destroy(clothButton.transform.Find("Lock").gameObject);
                    }
				}
            } while (line != null);

			theReader.Close();
		} catch(FileNotFoundException ex)
		{
			Debug.Log("File Not Found");
		}
	}

	// Write inventory data to file
	public void writeToFile()
	{
		string filePath = Application.persistentDataPath + "/inventory.txt";

		if (File.Exists(filePath))
		{
			File.Delete(filePath);
		}

		StreamWriter theWriter = File.CreateText(filePath);

		// Write adinkra names to file
		foreach (string adinkraName in adinkras)
		{
			theWriter.Write(adinkraName);
			theWriter.Write("\r\n");
		}
		theWriter.Close();
	}

	// On application quit, delete persisted inventory file
	void OnApplicationQuit()
	{
		string filePath = Application.persistentDataPath + "/inventory.txt";

		if (File.Exists(filePath))
		{
			File.Delete(filePath);
		}
	}
}
