/*
 * Plays the AudioSource on the assigned SoundSource object each time GetButtonDown is called.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class AudioPlayerFoley : MonoBehaviour
{
    public GameObject SoundSource;
    
    public virtual void GetButtonDown()
    {
        this.SoundSource.GetComponent<AudioSource>().Play();
    }
}
