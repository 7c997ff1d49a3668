/*
 * Keeps game settings and progress in PlayerPrefs through one shared instance. Its properties read
 * or write fixed keys with defaults, and the boolean flags are true whenever their key exists,
 * even if it holds 0. Dates and timer ends are kept as strings.
 */
using System;
using UnityEngine;

public class Stats
{
	public static readonly Stats Instance = new();

	public int skin { get { return GetParamInt("skin", 0); } set { SetParam("skin", value); } }
	public int level { get { return GetParamInt("level", 1); } }
	public bool muteSFX { get { return HasParam("muteSFX"); } }
	public bool muteVibro { get { return HasParam("muteVibro"); } }
	public bool adsRemoved { get { return HasParam("adsRemoved"); } }

	public int GetParamInt(string key, int def) { return PlayerPrefs.GetInt(key, def); }
	public void SetParam(string key, int value) { PlayerPrefs.SetInt(key, value); }
	public void ParamIncInt(string key, int add) { SetParam(key, GetParamInt(key, 0) + add); }
	public bool HasParam(string key) { return PlayerPrefs.HasKey(key); }
	public int GetRemoteInt(string key, int def) { return RemoteConfig.GetInt(key, def); }

	public int DaysFromStart()
	{
		if (!HasParam("first_day"))
			PlayerPrefs.SetString("first_day", DateTime.Today.ToString("yyyy-MM-dd"));
		// The first call saves today, so it returns 0; after that it gives the whole days since
		// then.
		return (DateTime.Today - DateTime.Parse(PlayerPrefs.GetString("first_day", ""))).Days;
	}

	// Counts only on the date stored in key + "_day".
	public int GetTempVarInt(string key, int def)
	{
		// A value saved on an earlier day reads as def, so the count starts over each day.
		return PlayerPrefs.GetString(key + "_day", "") == DateTime.Today.ToString("yyyy-MM-dd") ? GetParamInt(key, def) : def;
	}

	public void SetTimer(string name, int seconds)
	{
		PlayerPrefs.SetString("timer_" + name, DateTime.Now.AddSeconds(seconds).ToString("o"));
	}

	// Seconds left, rounded up.
	public float GetTimer(string name)
	{
		DateTime end = DateTime.Parse(PlayerPrefs.GetString("timer_" + name, DateTime.Now.ToString("o")));
		// Rounds up, so 99.2 s left gives 100; a missing or past timer gives 0.
		return (float)Math.Max(0, Math.Ceiling((end - DateTime.Now).TotalSeconds));
	}
}
