using UnityEngine;
using System.IO;

public class DeleteInventory : MonoBehaviour {
	// Use this for initialization
	void Start () {
		string path = Application.persistentDataPath + "/inventory.txt";

		if (File.Exists(path))
		{
			File.Delete(path);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
