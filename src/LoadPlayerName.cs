using UnityEngine;

public class LoadPlayerName : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GameObject player = GameObject.Find("Player");
        string name = PlayerPrefs.GetString("name");
        if (player && name != string.Empty)
        {
            player.name = name;
        }
    }
}
