// Stand-in for Unity's UnityEngine.AudioClip (engine asset): a named sound of a given length, no samples.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        private int m_Samples;
        private int m_Channels;
        private int m_Frequency;

        private AudioClip() { }

        // Seconds.
        public float length => m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_Samples = lengthSamples;
            clip.m_Channels = channels;
            clip.m_Frequency = frequency;
            return clip;
        }
    }
}
