/*
 * Plays GrabClip once per mouse click on this object's collider. Further clicks are ignored until
 * a timer set to the clip's length clears isPlayingAudio.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class AU_GrabThrowAudio : MonoBehaviour
{
    public AudioClip GrabClip;
    public bool isPlayingAudio;
    
    public virtual void OnMouseDown()
    {
        if (!this.isPlayingAudio) {
            this.isPlayingAudio = true;
            GetComponent<AudioSource>().clip = this.GrabClip;
            GetComponent<AudioSource>().Play();
            Debug.Log("audio is Playing");
            // Invoke looks up the method by its name, so renaming AudioIsFinished would leave the
            // flag set.
            Invoke("AudioIsFinished", this.GrabClip.length);
        }
    }
    
    public virtual void AudioIsFinished()
    {
        Debug.Log("audio is Stopped");
        this.isPlayingAudio = false;
    }
}
