/*
 * In the Village scene, turns on every child of the Magic Dust object under
 * AncestorHand/AnanseMask while the player's controller reports running, and turns them off
 * otherwise. This check runs every frame, and children already in the right state are left as they
 * are.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MagicDustManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (Singleton<Manager>.Instance.player.GetComponent<TPRBController>().running)
        {
            // In any scene other than Village, neither branch changes anything.
            if (SceneManager.GetActiveScene().name == "Village")
            {
                foreach (Transform magic in GameObject.Find("AncestorHand/AnanseMask/Magic Dust").transform)
                {
                    if (!magic.gameObject.activeSelf)
                    {
                        magic.gameObject.SetActive(true);
                    }
                }
            }
        }
        else
        {
            if (SceneManager.GetActiveScene().name == "Village")
            {
                foreach (Transform magic in GameObject.Find("AncestorHand/AnanseMask/Magic Dust").transform)
                {
                    if (magic.gameObject.activeSelf)
                    {
                        magic.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
