// Stand-in for the sound manager plugin (SoundManager's volume settings), written from the game's callers in src/
// (not the plugin's code). There is no audio device here: the volumes are only kept.
public static class SoundManager {
	public static float VolumeMusic { get; private set; } = 1f;
	public static float VolumeSFX { get; private set; } = 1f;

	public static void SetVolumeMusic(float volume) {
		VolumeMusic = volume;
	}

	public static void SetVolumeSFX(float volume) {
		VolumeSFX = volume;
	}
}
