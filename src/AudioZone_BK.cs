/*
 * Loops this object's AudioSource while an object tagged Player is inside the trigger, and stops
 * it immediately on exit.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class AudioZone_BK : MonoBehaviour
{
    private string colliderTag;
    
    public virtual void OnTriggerEnter(Collider other)
    {
        this.colliderTag = other.tag;
        if (this.colliderTag == "Player") {
            GetComponent<AudioSource>().Play();
            GetComponent<AudioSource>().loop = true;
        }
    }
    
    public virtual void OnTriggerExit(Collider other)
    {
        this.colliderTag = other.tag;
        if (this.colliderTag == "Player") {
            // Stop cuts the sound without a fade, and clearing loop means a later Play without
            // re-entry runs once.
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().loop = false;
        }
    }
}
