/*
 * Plays a looping background clip on an AudioSource it adds to itself. The object is kept across
 * scene loads, so the music continues between menu and game.
 */
using System;
using UnityEngine;

[Serializable]
public class Music_beh : MonoBehaviour
{
    public AudioClip SoundClip;

    private AudioSource SoundSource;

    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
        SoundSource = (AudioSource) gameObject.AddComponent(typeof (AudioSource));
        SoundSource.playOnAwake = true;
        SoundSource.loop = true;
    }

    public virtual void Start()
    {
        SoundSource.clip = SoundClip;
        SoundSource.Play();
    }
}
