/*
 * Loops this object's AudioSource while an object tagged Player is inside the trigger, and stops
 * it at once when that object leaves.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class AudioZone : MonoBehaviour
{
    private string colliderTag;
    
    public virtual void OnTriggerEnter(Collider other)
    {
        // Only the tag is compared, so every collider tagged Player starts the sound.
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
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().loop = false;
        }
    }
}
