/*
 * Show toggles the window and calls onShowWnd only when showing; Hide calls onHideWnd before
 * deactivating, which Show(false) never does.
 */
using UnityEngine;

public class Window : MonoBehaviour
{
	public virtual void onShowWnd() { }
	public virtual void onHideWnd() { }

	public void Show(bool show)
	{
		gameObject.SetActive(show);
		if (show)
			onShowWnd();
	}

	public void Hide()
	{
		onHideWnd();
		gameObject.SetActive(false);
	}
}
