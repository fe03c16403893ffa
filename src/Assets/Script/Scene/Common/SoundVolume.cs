/*
 * Holds serializable volume levels for BGM, voice and sound effects, plus a mute flag; Init
 * restores defaults.
 */
using System;
using UnityEngine;

[Serializable()]
public class SoundVolume
{
    public float BGM = 0.2f;
    public float Voice = 1f;
    public float SE = 0.5f;
    public bool Mute;

    public void Init()
    {
        BGM = 0.2f;
        Voice = 1f;
        SE = 1f;
        Mute = false;
    }
}
