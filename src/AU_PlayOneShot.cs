/*
 * Plays the assigned clip at full volume whenever the Grab button is pressed.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AU_PlayOneShot : MonoBehaviour
{
    public AudioClip au_clip;
    AudioSource source;

    // Use this for initialization
    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // True only on the press frame, so holding Grab does not repeat the sound.
        if (Input.GetButtonDown("Grab"))
        {
            source.PlayOneShot(au_clip, 1.0f);
        }
    }
}
