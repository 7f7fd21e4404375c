using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the sound effects and the background music. Created on first access and kept across scene
/// loads, so the sound and music switches and the chosen track hold for the whole session. Clips are
/// loaded from Resources/Sound/&lt;name&gt;; a name without a clip plays nothing.
/// </summary>
public class PlaySound : MonoBehaviour
{
    private static PlaySound instance = null;
    public static PlaySound Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("PlaySound");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<PlaySound>();
            }
            return instance;
        }
    }

    public bool is_mute = false;        // sound effects off
    public bool is_bg_playing = true;   // background music on

    private string music_name = string.Empty;
    private float music_volume = 1f;
    private bool ui_showing = false;
    // Music is played at half volume while a panel is shown.
    private float ui_music_scale = 0.5f;

    private AudioSource music_source;
    // One source per effect: starting an effect again restarts it.
    private Dictionary<string, AudioSource> sound_sources = new Dictionary<string, AudioSource>();
    private List<AudioSource> paused_sources = new List<AudioSource>();

    AudioClip LoadClip(string clip_name)
    {
        return Resources.Load("Sound/" + clip_name) as AudioClip;
    }

    AudioSource GetSoundSource(string clip_name)
    {
        AudioSource source;
        if (!sound_sources.TryGetValue(clip_name, out source) || source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
            sound_sources[clip_name] = source;
        }
        return source;
    }

    AudioSource GetMusicSource()
    {
        if (music_source == null)
        {
            music_source = gameObject.AddComponent<AudioSource>();
            music_source.loop = true;
        }
        return music_source;
    }

    #region Sound effects
    /// <summary>
    /// A looping sound goes on until StopAllSound. While the sound is off it still starts, muted.
    /// </summary>
    public void StartSound(string clip_name, bool loop = false, float volume = 1f)
    {
        AudioClip clip = LoadClip(clip_name);
        if (clip == null)
        {
            return;
        }
        AudioSource source = GetSoundSource(clip_name);
        paused_sources.Remove(source);
        source.Stop();
        source.clip = clip;
        source.loop = loop;
        source.volume = volume;
        source.mute = is_mute;
        source.Play();
    }

    /// <summary>
    /// For sounds that come in quick succession (gunfire): each call plays over the earlier ones.
    /// </summary>
    public void StartSoundFre(string clip_name, float volume)
    {
        if (is_mute)
        {
            return;
        }
        AudioClip clip = LoadClip(clip_name);
        if (clip == null)
        {
            return;
        }
        AudioSource source = GetSoundSource(clip_name);
        source.clip = clip;
        source.mute = false;
        source.PlayOneShot(clip, volume);
    }

    public void TurnOnSound()
    {
        is_mute = false;
        foreach (AudioSource source in sound_sources.Values)
        {
            source.mute = false;
        }
    }

    public void TurnOffSound()
    {
        is_mute = true;
        foreach (AudioSource source in sound_sources.Values)
        {
            source.mute = true;
        }
    }

    public void StopAllSound()
    {
        foreach (AudioSource source in sound_sources.Values)
        {
            source.Stop();
        }
        paused_sources.Clear();
    }

    /// <summary>
    /// Pauses the sounds that are playing (not the music) until Resume.
    /// </summary>
    public void Pause()
    {
        foreach (AudioSource source in sound_sources.Values)
        {
            if (source.isPlaying)
            {
                source.Pause();
                paused_sources.Add(source);
            }
        }
    }

    public void Resume()
    {
        foreach (AudioSource source in paused_sources)
        {
            if (source != null && !source.isPlaying)
            {
                source.Play();
            }
        }
        paused_sources.Clear();
    }
    #endregion

    #region Music
    /// <summary>
    /// Picks the track and plays it, turning the music on.
    /// </summary>
    public void StarMusic(string clip_name, float volume)
    {
        music_name = clip_name;
        music_volume = volume;
        is_bg_playing = true;
        PlayMusic();
    }

    /// <summary>
    /// Picks the track without playing it; ResumeMusic plays it.
    /// </summary>
    public void SetMusic(string clip_name)
    {
        music_name = clip_name;
    }

    public void StopMusic()
    {
        is_bg_playing = false;
        GetMusicSource().Stop();
    }

    public void PauseMusic()
    {
        is_bg_playing = false;
        GetMusicSource().Pause();
    }

    /// <summary>
    /// Turns the music on and plays the track last picked.
    /// </summary>
    public void ResumeMusic()
    {
        is_bg_playing = true;
        PlayMusic();
    }

    /// <summary>
    /// true when a panel opens, false when it closes.
    /// </summary>
    public void ShowUI(bool show)
    {
        ui_showing = show;
        GetMusicSource().volume = MusicVolume();
    }

    float MusicVolume()
    {
        return ui_showing ? music_volume * ui_music_scale : music_volume;
    }

    void PlayMusic()
    {
        AudioSource source = GetMusicSource();
        AudioClip clip = LoadClip(music_name);
        if (clip == null)
        {
            source.Stop();
            source.clip = null;
            return;
        }
        source.volume = MusicVolume();
        if (source.clip == clip && source.isPlaying)
        {
            return;
        }
        source.clip = clip;
        source.loop = true;
        source.Play();
    }
    #endregion
}
