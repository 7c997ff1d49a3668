/// <summary>
/// Plays named sounds on the device unless muted through MuteSFX.
/// </summary>
public static class SoundsMan
{
	static bool s_muted;

	public static void MuteSFX(bool mute) { s_muted = mute; }

	public static void Play(string name)
	{
		if (!s_muted)
			Device.Play(name);
	}
}
