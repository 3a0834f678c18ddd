// Stands in for the Unity engine's UnityEngine.AudioSource (not the engine): a component that plays
// AudioClips. Nothing is heard; it keeps what it plays and for how long, by Time.time.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool loop;

        private float vol = 1f;

        /// <summary>
        /// Time.time at which the last clip started through Play or PlayOneShot ends.
        /// </summary>
        private float endTime;

        private bool playing;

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
        /// True from Play or PlayOneShot until Stop or until the clip has run its length (never,
        /// while a clip started by Play loops).
        /// </summary>
        public bool isPlaying
        {
            get
            {
                return this.playing && ((this.loop && this.clip != null) || Time.time < this.endTime);
            }
        }

        /// <summary>
        /// Plays clip from its start.
        /// </summary>
        public void Play()
        {
            if (this.clip == null)
            {
                return;
            }
            this.playing = true;
            this.endTime = Time.time + this.clip.length;
        }

        /// <summary>
        /// Plays clip once, at volume times volumeScale, alongside whatever this source plays.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
            {
                return;
            }
            this.playing = true;
            this.endTime = System.Math.Max(this.endTime, Time.time + clip.length);
        }

        /// <summary>
        /// Stops everything this source plays.
        /// </summary>
        public void Stop()
        {
            this.playing = false;
        }
    }
}
