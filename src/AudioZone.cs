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
    private string theCollider;
    
    public virtual void OnTriggerEnter(Collider other)
    {
        // Only the tag is compared, so every collider tagged Player starts the sound.
        this.theCollider = other.tag;
        if (this.theCollider == "Player") {
            GetComponent<AudioSource>().Play();
            GetComponent<AudioSource>().loop = true;
        }
    }
    
    public virtual void OnTriggerExit(Collider other)
    {
        this.theCollider = other.tag;
        if (this.theCollider == "Player") {
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().loop = false;
        }
    }
}
