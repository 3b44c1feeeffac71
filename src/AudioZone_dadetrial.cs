/*
 * Starts this object's AudioSource looping at full volume when an object tagged Player enters the
 * trigger. On exit, a coroutine lowers its volume toward zero over the fade's seconds and then
 * clears the loop flag. Start caches the source in music, so Start must run before the exit fade
 * reads music.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class AudioZone_dadetrial : MonoBehaviour
{
    private string colliderTag;
    private AudioSource music;
    private GameObject player;
    private float seconds = 2f;
    public virtual void Start()
    {
        player = GameObject.FindWithTag("Player");
        this.music = this.GetComponent<AudioSource>();
        this.music.enabled = true;
        this.music.volume = 1f;
    }
    
    public virtual void OnTriggerEnter(Collider other)
    {
        this.colliderTag = other.tag;
        if (this.colliderTag == "Player") {
            this.music.volume = 1f;
            GetComponent<AudioSource>().Play();
            GetComponent<AudioSource>().loop = true;
        }
    }
    
    public virtual System.Collections.IEnumerator OnTriggerExit(Collider other)
    {
        this.colliderTag = other.tag;
        if (this.colliderTag == "Player") {
            // The fade starts from the volume at exit time.
            var initialVolume = this.music.volume;
            var t = 0.2f;
            // t starts at 0.2 and grows by frame time divided by seconds until it reaches 1, so
            // the fade takes 1.6 of the 2 seconds. With an initial volume of 1 and t at 0.5, Lerp
            // gives 0.5.
            while (t < 1.0f) {
                Debug.Log(string.Empty + t);
                t += Time.deltaTime / this.seconds;
                this.music.volume = Mathf.Lerp (initialVolume, 0, t);
                // Yielding null resumes the loop on the next frame, so the fade is spread across
                // frames.
                yield return null;
            }
            GetComponent<AudioSource>().loop = false;
        }
    }
}
