// Stand-in for the Unity engine: renders nothing and plays no sound.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// Plays silently for its clip's length (or until stopped when looping), in unscaled time.
	// Play after Pause resumes where it was paused.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// Unlike Unity, volume is not clamped to 0..1.
		/// </summary>
		public float volume = 1;
		public bool loop;
		bool playing, paused;
		float start, pausedAt;

		public bool isPlaying => playing && clip != null && (loop || Time.unscaledTime - start < clip.length);

		public void Play()
		{
			start = Time.unscaledTime - (paused ? pausedAt : 0);
			playing = true;
			paused = false;
		}

		public void Pause()
		{
			if (!isPlaying) return;
			pausedAt = Time.unscaledTime - start;
			playing = false;
			paused = true;
		}

		public void Stop() => playing = paused = false;
	}
}
