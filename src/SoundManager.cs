/*
 * Plays background music and sound effects from AudioSource children of a single persistent
 * manager object. The first access to instance loads the manager prefab from Resources and keeps
 * it across scene loads. Each clip is found by child name and cached, and mute choices persist in
 * PlayerPrefs. Only one BGM is tracked as playing, and starting another stops the current one
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance;
    public static SoundManager instance
    {
        get
        {
            if (_instance == null)
            {
                var prefab = Resources.Load("prefabs/SoundManager");
                var go = Instantiate(prefab) as GameObject;
                _instance = go.GetComponent<SoundManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    /// <summary>
    /// Maps a child name to its AudioSource, holding null for names with no such child.
    /// </summary>
    Dictionary<string, AudioSource> audios = new Dictionary<string, AudioSource>();
    string playingbgm;
    string playedbgm;

    /// <summary>
    /// -1 means not read yet; the getters load the saved 0 or 1 on first use.
    /// </summary>
    int _bgmMute = -1;
    int _effectMute = -1;

    public bool bgmMute
    {
        get
        {
            if (_bgmMute == -1)
            {
                _bgmMute = PlayerPrefs.GetInt("bgmMute", 0);
            }
            return _bgmMute == 1;
        }
        set
        {
            _bgmMute = value ? 1 : 0;
            // Saved at once, so the choice survives restarts.
            PlayerPrefs.SetInt("bgmMute", _bgmMute);
        }
    }
    public bool effectMute
    {
        get
        {
            if (_effectMute == -1)
            {
                _effectMute = PlayerPrefs.GetInt("effectMute", 0);
            }
            return _effectMute == 1;
        }
        set
        {
            _effectMute = value ? 1 : 0;
            PlayerPrefs.SetInt("effectMute", _effectMute);
        }
    }

    /// <summary>
    /// Runtime-only mute, checked alongside the saved flags and never stored.
    /// </summary>
    public bool fakescreenMute = false;

    // Use this for initialization
    void Start ()
    {
        // Reading and writing back stores each loaded or default flag in PlayerPrefs.
        bgmMute = bgmMute;
        effectMute = effectMute;
    }
	
    public void PlayBGM(string bgmName)
    {
        // Mute only blocks starting a track; asking for the track already playing does nothing.
        if (bgmMute) return;
        if (fakescreenMute) return;
        if (bgmName == playingbgm) return;

        AudioSource audioSource;
        // Missing children are cached as null so the lookup is not repeated, and a null source
        // ends the call.
        if (!audios.TryGetValue(bgmName, out audioSource))
        {
            var transform = this.transform.Find(bgmName);
            if (transform != null)
            {
                audioSource = transform.GetComponent<AudioSource>();
                audios.Add(bgmName, audioSource);
            }
            else
            {
                audios.Add(bgmName, null);
            }
        }

        if (!audioSource) return;

        // Stops the current track first, so only one BGM is tracked at a time.
        StopBGM();
        audioSource.Play();
        playingbgm = bgmName;
    }
    public void StopBGM()
    {
        var key = playingbgm;
        if (key == null) return;

        AudioSource audioSource;
        if (!audios.TryGetValue(key, out audioSource))
        {
            var transform = this.transform.Find(key);
            if (transform != null)
            {
                audioSource = transform.GetComponent<AudioSource>();
                audios.Add(key, audioSource);
            }
            else
            {
                audios.Add(key, null);
            }
        }

        if (!audioSource) return;

        audioSource.Stop();
        // Remembers the stopped track in playedbgm and clears playingbgm, which lets PlayBGM and
        // resumeBGM start music again.
        playedbgm = playingbgm;
        playingbgm = null;
    }

    public void resumeBGM()
    {
        // Acts only when nothing is playing, and always starts bgm_lobby.
        if (playingbgm != null) return;
        PlayBGM("bgm_lobby");
    }

    public void PlaySound(string effName)
    {
        if (effectMute) return;
        if (fakescreenMute) return;
        AudioSource audioSource;
        if (!audios.TryGetValue(effName, out audioSource))
        {
            var transform = this.transform.Find(effName);
            if (transform != null)
            {
                audioSource = transform.GetComponent<AudioSource>();
                audios.Add(effName, audioSource);
            }
            else
            {
                audios.Add(effName, null);
            }
        }

        if (!audioSource) return;

        audioSource.Play();
    }

    /// <summary>
    /// A zero delay plays the sound now. Otherwise a coroutine on this object waits, and the mute
    /// flags are checked only when it fires.
    /// </summary>
    internal void PlaySound(string sound, float delay)
    {
        if (delay == 0)
        {
            PlaySound(sound);
        }
        else
        {
            StartCoroutine(doPlaySound(sound, delay));
        }
        
    }

    IEnumerator doPlaySound(string sound, float delay)
    {
        yield return new WaitForSeconds(delay);
        PlaySound(sound);
    }
}
