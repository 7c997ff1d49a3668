/*
 * Holds skin prefabs by index; GetSkinInd gives null for an index at or past the count.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallSkinMan : MonoBehaviour
{
	public static BallSkinMan Instance;
	public List<GameObject> m_skins = new();

	void Awake() { Instance = this; }
	public GameObject GetSkinInd(int i) { return i < m_skins.Count ? m_skins[i] : null; }
}
