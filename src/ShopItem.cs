using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
	public Text m_txtProgress;
	public GameObject m_selection;

	public void SetProgress(float progress)
	{
		m_selection.SetActive(false);
		m_txtProgress.text = (int)(progress * 100) + "%";
		m_txtProgress.gameObject.SetActive(progress < 1f);
	}

	// Only unlocked items and the random roll's pick are selected: they show no progress.
	public void SetSelected(bool selected)
	{
		m_selection.SetActive(selected);
		m_txtProgress.gameObject.SetActive(false);
	}
}
