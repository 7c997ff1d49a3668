/// <summary>
/// Sends a named event with its arguments to the analytics service, tagged Analytics.
/// </summary>
public static class Analytics
{
	public static void SendEvent(string name, params object[] args) { AnalyticsService.Send("Analytics", name, args); }
}
