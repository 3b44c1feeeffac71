/*
 * Plays cutscene sound: each frame it compares every listed cutscene's event index with last
 * frame's and, on a change, passes the cutscene's current event to every cutscene audio entry. It
 * survives scene loads, so after each load it drops the entries it counted before and rebuilds its
 * tracking arrays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : Singleton<AudioManager> 
{
    public List<AudioSource> audioSources = new List<AudioSource>();
    public List<CutsceneAudio> cutsceneAudios = new List<CutsceneAudio>();
    public List<SankofaCutscene> cutscenes = new List<SankofaCutscene>();

    int audioLen;
    int cutsceneAudioLen;
    int cutsceneLen;

    int[] cutsceneIndex;
    int[] lastCutsceneIndex;

    protected AudioManager() { }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        CalculateIndices();
    }

    void CalculateIndices()
    {
        audioLen = audioSources.Count;
        cutsceneAudioLen = cutsceneAudios.Count;
        cutsceneLen = cutscenes.Count;

        lastCutsceneIndex = new int[cutscenes.Count];
        cutsceneIndex = new int[cutscenes.Count];

        for (int i = 0; i < cutscenes.Count; i++)
        {
            lastCutsceneIndex[i] = 0;
            cutsceneIndex[i] = 0;
        }
    }

    void Update()
    {
        for (int i = cutscenes.Count, j = 0; j < i; j++)
        {
            lastCutsceneIndex[j] = cutsceneIndex[j];
            cutsceneIndex[j] = cutscenes[j].eventIndex;
            // Fires once per change: an index going from 0 to 1 plays audio that frame and stays
            // quiet while it remains 1. Tracking starts at 0, so a nonzero index on the first
            // frame also fires.
            if (cutsceneIndex[j] != lastCutsceneIndex[j])
            {
                PlayCutsceneAudio(cutscenes[j].currentEventEnum, cutscenes[j]);
            }
        }
    }

    void OnLevelWasLoaded(int level)
    {
        // Removes only the counts taken at the last calculation, so entries added since then stay
        // in the lists.
        audioSources.RemoveRange(0, audioLen);
        cutsceneAudios.RemoveRange(0, cutsceneAudioLen);
        cutscenes.RemoveRange(0, cutsceneLen);
        CalculateIndices();
    }

    void PlayCutsceneAudio(SankofaCutscene.EventEnum e, SankofaCutscene cs)
    {
        for (int i = cutsceneAudios.Count, j = 0; j < i; j++)
        {
            cutsceneAudios[j].PlayAudio(e, cs);
        }
    }
}
