/*
 * Loads scene number level through the LoadLevel on the LevelLoader object when a collider tagged
 * Player enters this trigger. If no loader is found, the zone destroys its own game object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingZone : MonoBehaviour
{
	private LoadLevel loader;

	public int level;
	// Use this for initialization
	void Start ()
    {
        GameObject levelLoader = GameObject.Find("LevelLoader");
        if (levelLoader)
        {
            loader = levelLoader.GetComponent<LoadLevel>();
        }

        if (!loader)
        {
            Destroy(this.gameObject);
        }
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player")) loader.loadLevel(level);
	}
}
