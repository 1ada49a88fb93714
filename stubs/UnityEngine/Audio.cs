// Stand-in for UnityEngine's AudioSource: nothing is heard; play state is recorded. Placeholder clips have zero
// length, so a clip that does not loop stops playing once the frame it started in is over. Not the real engine.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        private bool playing;
        private int startFrame;
        private float startTime;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying
        {
            get
            {
                float length = clip != null ? clip.length : 0f;
                return playing && (loop || Time.frameCount == startFrame || Time.time - startTime < length);
            }
        }

        // Starts the clip from its beginning; a playing clip restarts.
        public void Play()
        {
            playing = clip != null;
            startFrame = Time.frameCount;
            startTime = Time.time;
        }

        public void Stop() => playing = false;
    }
}
