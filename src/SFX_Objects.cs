/*
 * Bundles the play scene's sound objects and clips for LevelManager.SFX_Elements.
 */
using UnityEngine;

[System.Serializable]
public class SFX_Objects
{
    public GameObject CoundDownSFX;
    public AudioSource FXAudioSource;
    public AudioClip LevelFailedSFX;
    public AudioClip LevelCompleteSFX;
}
