// Stands in for the Unity engine's UnityEngine.AudioSource (not the engine): a component that plays
// AudioClips. Nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool loop;

        private float vol = 1f;

        /// <summary>
        /// 0..1; values outside are clamped, as in the engine.
        /// </summary>
        public float volume
        {
            get
            {
                return this.vol;
            }
            set
            {
                this.vol = System.Math.Clamp(value, 0f, 1f);
            }
        }

        /// <summary>
        /// Plays clip from its start (nothing is heard here).
        /// </summary>
        public void Play()
        {
        }

        /// <summary>
        /// Plays clip once, at volume times volumeScale (nothing is heard here).
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }

        /// <summary>
        /// Stops everything this source plays (nothing plays here).
        /// </summary>
        public void Stop()
        {
        }
    }
}
