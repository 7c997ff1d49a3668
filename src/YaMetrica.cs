/// <summary>
/// Sends a named event with its arguments to the analytics service, tagged YaMetrica.
/// </summary>
public static class YaMetrica
{
	public static void SendEvent(string name, params object[] args) { AnalyticsService.Send("YaMetrica", name, args); }
}
