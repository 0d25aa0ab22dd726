/*
 * Creates AudioSource components on its own GameObject, each playing a clip loaded from Resources
 * by name. The sources are kept as a loop list, an effect list and one engine source, so each
 * group can be stopped together. A loop sound plays only when asked to, while an effect always
 * starts at once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's sounds, each an AudioSource on the GeneralScript object: music loops, button effects
/// and the car's engine.
/// </summary>
public class SoundManager : MonoBehaviour
{
    [HideInInspector]
    public AudioSource engineAudioSource;
    private List<AudioSource> loopSounds = new List<AudioSource>();
    private List<AudioSource> fxSounds = new List<AudioSource>();

    void Awake()
    {
        // Created in Awake, so the source exists before CarController's Start enables and plays
        // it.
        engineAudioSource = AddSource("EngineSound", true, 1);
    }

    public void AddLoopSound(string name, bool loop, float volume, bool play)
    {
        AudioSource source = AddSource(name, loop, volume);
        loopSounds.Add(source);
        if (play)
            source.Play();
    }

    public void AddFxSound(string name, bool loop, float volume)
    {
        AudioSource source = AddSource(name, loop, volume);
        fxSounds.Add(source);
        source.Play();
    }

    public void stopLoopSounds()
    {
        foreach (AudioSource source in loopSounds)
            source.Stop();
    }

    public void stopFxSounds()
    {
        foreach (AudioSource source in fxSounds)
            source.Stop();
    }

    public void stopEngineSounds()
    {
        engineAudioSource.Stop();
    }

    private AudioSource AddSource(string name, bool loop, float volume)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        // A missing name, or a resource that is not an AudioClip, leaves the clip null.
        source.clip = Resources.Load(name) as AudioClip;
        source.loop = loop;
        source.volume = volume;
        return source;
    }
}
