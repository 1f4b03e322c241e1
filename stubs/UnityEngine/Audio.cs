// Stand-in for the Unity engine (UnityEngine): clips with a name and a length, and sources that print
// one line for every Play, so that a run can be followed.
namespace UnityEngine {
    using System;

    public class AudioClip : Object {
        private float _length;

        public float length { get { return _length; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
            return new AudioClip { name = name, _length = (float) lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour {
        [SerializeField]
        private AudioClip m_Clip;
        [SerializeField]
        private float m_Volume = 1f;
        [SerializeField]
        private float m_Pitch = 1f;
        [SerializeField]
        private bool m_Loop;
        [SerializeField]
        private bool m_Mute;
        [SerializeField]
        private bool m_PlayOnAwake = true;
        private bool _playing;
        private bool _paused;
        private float _playedBeforePause;
        private float _startTime;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }

        public bool isPlaying {
            get {
                if (!_playing || _paused || m_Clip == null) {
                    return false;
                }
                // Pitch is ignored in this timing, so a clip at pitch 2 still counts as playing
                // for its full length; in Unity, pitch changes the playback speed.
                return m_Loop || _playedBeforePause + (Time.time - _startTime) < m_Clip.length;
            }
        }

        public void Play() {
            if (m_Clip == null) {
                return;
            }
            _playing = true;
            _paused = false;
            _playedBeforePause = 0f;
            _startTime = Time.time;
            Console.WriteLine("sound " + m_Clip.name + (m_Mute ? " (muted)" : ""));
        }

        public void Pause() {
            if (_playing && !_paused) {
                _paused = true;
                _playedBeforePause += Time.time - _startTime;
            }
        }

        public void Stop() {
            _playing = false;
            _paused = false;
        }
    }
}
