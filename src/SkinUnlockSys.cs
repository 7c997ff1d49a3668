using System;
using UnityEngine;

// Skin i unlocks at level 5 * i; skin 0 is free.
public class SkinUnlockSys : MonoBehaviour
{
	public static SkinUnlockSys Instance;

	void Awake() { Instance = this; }
	public float GetItemProgress(int i) { return Math.Min(1f, Stats.Instance.level / (5f * i)); }
	public string GetItemProgressTxt(int i) { return "REACH LEVEL " + 5 * i + " TO UNLOCK"; }
}
