/*
 * Shows a text in the shared message label and makes the label visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIProc : MonoBehaviour
{
	public static UIProc Instance;
	public Text m_txtMessage;

	void Awake() { Instance = this; }

	public void ShowMessage(string text)
	{
		m_txtMessage.text = text;
		m_txtMessage.gameObject.SetActive(true);
	}
}
