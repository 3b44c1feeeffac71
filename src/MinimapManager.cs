/*
 * Moves this object to follow the player after all Update movement, copying the player's
 * horizontal position while keeping its own height.
 */
using UnityEngine;

public class MinimapManager : MonoBehaviour 
{

    public Transform player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void LateUpdate ()

    {
        Vector3 newPosition = player.position;
        newPosition.y = transform.position.y;
        transform.position = newPosition;
    }

}
