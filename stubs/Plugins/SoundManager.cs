// Stand-in for the sound manager plugin (SoundManager's volume settings), written from the game's callers in src/
// (not the plugin's code). There is no audio device here: the volumes are kept, and a change is printed.
public static class SoundManager {
	public static float VolumeMusic { get; private set; } = 1f;
	public static float VolumeSFX { get; private set; } = 1f;

	public static void SetVolumeMusic(float volume) {
		if (volume != VolumeMusic) System.Console.WriteLine("music volume: " + volume);
		VolumeMusic = volume;
	}

	public static void SetVolumeSFX(float volume) {
		if (volume != VolumeSFX) System.Console.WriteLine("sfx volume: " + volume);
		VolumeSFX = volume;
	}
}
