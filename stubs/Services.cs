// Plain stand-ins for the outside services; each prints what it does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

public static class DataFile
{
	public static Dictionary<string, string> Read(string path) =>
		(File.Exists(path) ? File.ReadAllLines(path) : new string[0]).Select(l => l.Split('=', 2)).Where(kv => kv.Length == 2)
			.ToDictionary(kv => kv[0].Trim(), kv => kv[1].Trim());
}

public class StoreProduct { public float price; public string priceText; }

// Stand-in for the app store, prices from store.txt. Purchases are refused unless a test sets Pay.
public static class Store
{
	public static Dictionary<string, StoreProduct> Products;
	public static bool Pay;
	static Action<string> s_onOwned;

	public static void Initialize(string[] ids, Action<string> onOwned)
	{
		Products = DataFile.Read(AppContext.BaseDirectory + "store.txt").Where(p => ids.Contains(p.Key))
			.ToDictionary(p => p.Key, p => new StoreProduct { price = float.Parse(p.Value, CultureInfo.InvariantCulture), priceText = "$" + p.Value });
		Pay = false;
		s_onOwned = onOwned;
	}

	public static bool Purchase(string id)
	{
		Console.WriteLine("store: " + id + (Pay ? " paid" : " refused"));
		return Pay;
	}

	public static void ReportOwned(string id) => s_onOwned(id);
}

// Stand-in for the rewarded-video ad network.
public static class AdNetwork
{
	public static void ShowRewarded(Action<bool> onRewarded)
	{
		Console.WriteLine("ads: rewarded video shown");
		onRewarded(true);
	}
}

// Stand-in for the analytics services.
public static class AnalyticsService
{
	public static void Send(string service, string name, object[] args)
	{
		for (int i = 0; i + 1 < args.Length; i += 2)
			name += " " + args[i] + "=" + args[i + 1];
		Console.WriteLine(service + ": " + name);
	}
}

// Stand-in for remote config, values from remote.txt.
public static class RemoteConfig
{
	static Dictionary<string, string> s_values = DataFile.Read(AppContext.BaseDirectory + "remote.txt");

	public static int GetInt(string key, int def) => s_values.ContainsKey(key) ? int.Parse(s_values[key]) : def;
}

// Stand-in for the device's sound and vibration.
public static class Device
{
	public static void Play(string sound) => Console.WriteLine("sound: " + sound);
	public static void Vibrate(string strength) => Console.WriteLine("vibrate: " + strength);
}
