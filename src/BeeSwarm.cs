/*
 * When a collider carrying a TPRBController enters this trigger, it knocks that player away and
 * sets playerEjected.
 */
using UnityEngine;

// A hornet swarm: pushes the player back out of it
public class BeeSwarm : MonoBehaviour
{
    public float pushForce = 15f;
    public bool playerEjected;

    void OnTriggerEnter(Collider other)
    {
        TPRBController player = other.GetComponent<TPRBController>();
        if (player)
        {
            Vector3 away = other.transform.position - transform.position;
            away.y = 0f;
            // With pushForce 15, the player gets 15 horizontally away plus 7.5 upward.
            player.addForce(away.normalized * pushForce + Vector3.up * pushForce / 2f);
            playerEjected = true;
        }
    }
}
