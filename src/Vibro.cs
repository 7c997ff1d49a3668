/// <summary>
/// Sends light or medium vibration to the device unless muted through Mute.
/// </summary>
public static class Vibro
{
	static bool s_muted;

	public static void Mute(bool mute) { s_muted = mute; }
	public static void Light() { Vibrate("light"); }
	public static void Medium() { Vibrate("medium"); }

	static void Vibrate(string strength)
	{
		if (!s_muted)
			Device.Vibrate(strength);
	}
}
