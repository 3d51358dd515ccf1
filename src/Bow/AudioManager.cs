using UnityEngine;
using Bow.Audio;
using LuaFramework;

namespace Bow
{
    /// <summary>
    /// Plays the background music on one AudioSource of its own GameObject.
    /// </summary>
    public class AudioManager
    {
        private AudioSource m_bgSource;

        private AudioManager() { }

        /// <summary>
        /// Plays clip "Audio/name"; when isReplay is false the same clip already playing goes on.
        /// </summary>
        public void PlayBgMusic(AudioName name, bool isReplay, bool isLoop, bool isLoadInPackage)
        {
            if (m_bgSource == null)
            {
                m_bgSource = new GameObject("AudioManager").AddComponent<AudioSource>();
            }
            if (!isReplay && m_bgSource.isPlaying && m_bgSource.clip.name == name.ToString())
            {
                return;
            }
            m_bgSource.clip = ObjectPoolManager.Instance.LoadAsset<AudioClip>("Audio/" + name, isLoadInPackage);
            m_bgSource.loop = isLoop;
            m_bgSource.Play();
        }

        private static AudioManager _instance;
        public static AudioManager Instance
        {
            get
            {
                if (null == _instance)
                {
                    _instance = new AudioManager();
                }
                return _instance;
            }
        }
    }
}
