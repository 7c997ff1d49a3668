/*
 * Holds a skin's color and switches its trail object on or off.
 */
using UnityEngine;

public class BallSkin : MonoBehaviour
{
	public Color m_color;
	public GameObject m_trail;

	public void SetColor(Color color) { m_color = color; }
	public void SetTrailOn(bool on) { m_trail.SetActive(on); }
}
