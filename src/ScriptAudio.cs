/*
 * Central audio service. The static constructor, run on first use, loads the music and sound
 * switches from PlayerPrefs, both defaulting to on. It creates one persistent GameObject holding
 * the music AudioSource and a private MonoBehaviour that hosts the fade coroutines, which a static
 * class cannot run itself. Music changes with a cross-fade, short effects go through
 * PlayClipAtPoint, and turning music back on replays the last requested track.
 */
using UnityEngine;
using System.Collections;

public static class ScriptAudio
{
    private class CoroutineHost : MonoBehaviour
    {
    }

    private static bool _isMusic;
    private static bool _isSounds;

    private static AudioClip lastPlayedMusic;

    private static AudioSource audioSource;

    private static MonoBehaviour _coroutineObject;

    static ScriptAudio()
    {
        _isSounds = PlayerPrefs.GetInt("isSounds", 1) == 0 ? false : true;
        _isMusic = PlayerPrefs.GetInt("isMusic", 1) == 0 ? false : true;

        GameObject go = new GameObject("AudioObject");
        audioSource = go.AddComponent<AudioSource>();
        _coroutineObject = go.AddComponent<CoroutineHost>();
        Object.DontDestroyOnLoad(go);
    }

    public static bool isMusic
    {
        get
        {
            return _isMusic;
        }
        set
        {
            _isMusic = value;
            // Turning music on replays lastPlayedMusic, which PlayMusic records even while music
            // is off.
            PlayerPrefs.SetInt("isMusic", value ? 1 : 0);

            if (value)
            {
                PlayMusic(lastPlayedMusic);
            }
            else
            {
                StopMusic();
            }
        }
    }

    public static bool isSounds
    {
        get
        {
            return _isSounds;
        }
        set
        {
            _isSounds = value;
            PlayerPrefs.SetInt("isSounds", value ? 1 : 0);
        }
    }

    public static void PlayMusic(AudioClip music)
    {
        if (isMusic)
        {
            // A request for the track already playing changes nothing; the null clip left by
            // StopMusic forces a restart even for the same track.
            if (lastPlayedMusic != music || audioSource.clip == null)
            {
                //zmenit hudbu

                _coroutineObject.StopAllCoroutines();
                // Stopping earlier coroutines first leaves only one fade at a time in control of
                // the volume.
                _coroutineObject.StartCoroutine(ChangeMusic(music));
            }
        }
        lastPlayedMusic = music;
    }

    public static void StopMusic()
    {
        audioSource.Stop();
        audioSource.clip = null;
    }

    public static void PlaySound(AudioClip audioClip)
    {
        if (isSounds && audioClip != null)
        {
            AudioSource.PlayClipAtPoint(audioClip, Vector3.zero);
        }
    }

    private static IEnumerator ChangeMusic(AudioClip music)
    {
        float startTime = Time.realtimeSinceStartup;
        if (audioSource.clip != null)
        {
            // t is half the real elapsed seconds, so each fade lasts about 2 seconds; real time
            // keeps fades running when Time.timeScale is 0.
            for (float t = 0f; t < 1f; t = 0.5f * (Time.realtimeSinceStartup - startTime))
            {
                audioSource.volume = 1f - t;

                yield return null;
            }
        }

        audioSource.volume = 0f;

        // Music may have been switched off during the fade-out, in which case the source is left
        // silent.
        if (isMusic)
        {
            audioSource.clip = music;
            audioSource.Play();
            audioSource.loop = true;

            yield return null;

            startTime = Time.realtimeSinceStartup;
            for (float t = 0f; t < 1f; t = 0.5f * (Time.realtimeSinceStartup - startTime))
            {
                audioSource.volume = t;

                yield return null;
            }

            audioSource.volume = 1f;
        }
        yield return null;
    }
}
