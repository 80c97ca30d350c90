// Stand-in for Unity's UnityEngine.AudioSource (engine component): no sound device, playing is a state a run can read.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private bool m_Loop;
        [SerializeField] private float m_Volume = 1f;

        [NonSerialized] private bool _playing;
        [NonSerialized] private float _startTime;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }

        // True from Play (delay included) until Stop, or until a non-looping clip's length
        // has passed in game time.
        public bool isPlaying
        {
            get
            {
                if (!_playing) return false;
                if (m_Clip == null) return false;
                if (m_Loop) return true;
                return Time.time < _startTime + m_Clip.length;
            }
        }

        public void Play() => PlayDelayed(0f);

        public void PlayDelayed(float delay)
        {
            _playing = true;
            _startTime = Time.time + Math.Max(0f, delay);
        }

        public void Stop()
        {
            _playing = false;
        }
    }
}
