/*
 * A cutscene sound: plays this object's AudioSource when its cutscene reaches the event it is set
 * for. The AudioManager passes every cutscene event to it.
 */
using UnityEngine;

public class CutsceneAudio : MonoBehaviour
{
    public SankofaCutscene cutscene;
    public SankofaCutscene.EventEnum eventEnum;

    private AudioSource aud;

    void Awake()
    {
        aud = GetComponent<AudioSource>();
        Singleton<AudioManager>.Instance.cutsceneAudios.Add(this);
    }

    public void PlayAudio(SankofaCutscene.EventEnum e, SankofaCutscene cs)
    {
        if (e == eventEnum && cs == cutscene)
        {
            aud.Play();
        }
    }
}
