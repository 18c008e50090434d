using BaseCore.Singleton;
using UnityEngine;

namespace UIFrameWork
{
    /// <summary>
    /// Plays sounds and background music by clip name; clips are loaded from Resources/Sounds.
    /// One source plays sounds, another loops the music, so a sound never stops the music.
    /// </summary>
    public class AudioController : MonoSingleton<AudioController>
    {
        private const string SoundFolder = "Sounds/";

        private AudioSource soundSource;
        private AudioSource bgmSource;

        void Awake()
        {
            soundSource = gameObject.AddComponent<AudioSource>();
            bgmSource = gameObject.AddComponent<AudioSource>();
            bgmSource.loop = true;
        }

        public void SoundPlay(string name, float volume = 1)
        {
            AudioClip clip = LoadClip(name);
            if (clip == null)
            {
                return;
            }
            soundSource.clip = clip;
            soundSource.volume = volume;
            soundSource.Play();
        }

        public void BGMPlay(string name, float volume = 1)
        {
            AudioClip clip = LoadClip(name);
            if (clip == null)
            {
                return;
            }
            bgmSource.clip = clip;
            bgmSource.volume = volume;
            bgmSource.Play();
        }

        public void BGMPause()
        {
            bgmSource.Pause();
        }

        public void BGMResume()
        {
            bgmSource.UnPause();
        }

        /// <summary>
        /// True once a music clip has been given, so paused music can resume where it stopped.
        /// </summary>
        public bool isBGMReady()
        {
            return bgmSource.clip != null;
        }

        private AudioClip LoadClip(string name)
        {
            AudioClip clip = Resources.Load<AudioClip>(SoundFolder + name);
            if (clip == null)
            {
                Debug.LogWarning("AudioController: no clip " + SoundFolder + name);
            }
            return clip;
        }
    }
}
