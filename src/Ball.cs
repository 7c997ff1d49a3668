/*
 * Awake stores the ball as Instance; ChangeSkin replaces the ball's skin child with a copy of the
 * prefab at the saved skin index.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
	public static Ball Instance;
	public GameObject m_skin;

	void Awake() { Instance = this; }

	public void ChangeSkin()
	{
		if (m_skin)
			Destroy(m_skin);
		m_skin = Instantiate(BallSkinMan.Instance.GetSkinInd(Stats.Instance.skin), transform);
	}
}
