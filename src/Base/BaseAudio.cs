/*
 * Gives the game access to audio. The constructor publishes itself in the static Instance, and
 * Initialize must then supply the content manager, the music asset paths and the sound names
 * before any play call. Music goes through the XNA MediaPlayer, which loads a song by its index in
 * the path array. Sound effects are forwarded by index to a SoundEffectsManager built from the
 * sound names.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace Base
{
    public class BaseAudio
    {
        public static BaseAudio Instance;

        public static float MediaPlayerVolumeRecord = 1f;

        private ContentManager m_content;
        private string[] m_musicPaths;
        private SoundEffectsManager m_soundEffects;
        private Random m_random = new Random();

        public BaseAudio()
        {
            Instance = this;
        }

        public void Initialize(ContentManager a_content, string[] a_musicPaths, DelaySoundName[] a_soundNames)
        {
            m_content = a_content;
            m_musicPaths = a_musicPaths;
            m_soundEffects = new SoundEffectsManager(a_content, a_soundNames);
        }

        public void PlayMusic(int a_index)
        {
            PlaySong(a_index, true);
        }

        private void PlaySong(int a_index, bool a_repeat)
        {
            // Load goes through the content manager, which returns its cached Song when the same
            // path is loaded again.
            Song song = m_content.Load<Song>(m_musicPaths[a_index]);
            MediaPlayer.IsRepeating = a_repeat;
            MediaPlayer.Play(song);
        }

        /// <summary>
        /// Starts a song only when the player is stopped. It picks an index from a_first to a_last
        /// inclusive, hence the + 1, since Random.Next excludes its upper bound. The song plays
        /// without repeat, so a later call can pick another one once it ends.
        /// </summary>
        public void CheckPlayRandomMusics(int a_first, int a_last)
        {
            if (MediaPlayer.State == MediaState.Stopped)
            {
                PlaySong(m_random.Next(a_first, a_last + 1), false);
            }
        }

        public void StopMusic()
        {
            MediaPlayer.Stop();
        }

        public void PauseMusic()
        {
            if (MediaPlayer.State == MediaState.Playing)
            {
                MediaPlayer.Pause();
            }
        }

        public void ResumeMusic()
        {
            if (MediaPlayer.State == MediaState.Paused)
            {
                MediaPlayer.Resume();
            }
        }

        public void PlaySoundEffect(int a_index)
        {
            m_soundEffects.Play(a_index);
        }

        public void PlaySoundEffect(SoundEffectsManager.SoundsCodes a_code)
        {
            m_soundEffects.Play((int)a_code);
        }

        public static void SetMediaPlayerVolume(float a_volume)
        {
            MediaPlayer.Volume = a_volume;
        }

        public static bool MediaPlayerIsPlaying()
        {
            return MediaPlayer.State == MediaState.Playing;
        }

        public static bool MediaPlayerIsPaused()
        {
            return MediaPlayer.State == MediaState.Paused;
        }
    }
}
