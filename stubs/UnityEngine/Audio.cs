// Stand-in for the Unity engine: AudioClip, AudioSource and ParticleSystem; they sound and show nothing, they keep their state (not Unity's code).
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play(bool withChildren = true)
		{
			isPlaying = true;
			if (withChildren) foreach (Transform t in transform) t.GetComponent<ParticleSystem>()?.Play(true);
		}
		public void Stop() => isPlaying = false;
	}
}
