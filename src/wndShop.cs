/*
 * Runs the skin shop window: it builds a button for each ball skin, shows each skin's unlock
 * progress and selection, and lets the player pick an unlocked skin, win a random locked one after
 * a rewarded video, or buy an unlock of all skins. Every unlock check goes through
 * GetItemProgress, which returns full progress when the per-skin "shop_item_unlocked_" flag or
 * "unlocked_all_skins" is set, and otherwise asks SkinUnlockSys. Awake builds the buttons once and
 * subscribes to purchase events. onShowWnd refreshes the selection, the random-button countdown
 * and button visibility, and onHideWnd stops the countdown and restores the saved sound and
 * vibration settings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class wndShop : Window
{
	public GameObject m_prefBtnSkin;
	public GameObject m_core;
	public GameObject m_grSkins;
	public GameObject m_btnRandom;
	public GameObject m_btnUnlockSkins;
	public Text m_txtMessage;
	public Text m_txtRandomBtn;

	public float m_objScale = 400;

	/// <summary>
	/// Restored purchases go through the same handler as new ones, so a restored unlock-all also
	/// takes effect.
	/// </summary>
	void Awake()
    {
		ClearGroup (m_grSkins);
		FillSkins ();

		InAppPurchase.OnPurchaseSuccessEvent += onPurchaseSuccess;
		InAppPurchase.OnRestorePurchaseSuccessEvent += onPurchaseSuccess;
    }

	/// <summary>
	/// Builds up to 16 buttons and stops at the first index with no prefab, so buttons are added in
	/// skin-index order.
	/// </summary>
	void FillSkins()
	{
		int i;
        for (i = 0; i < 16; i++) {
            GameObject pref = BallSkinMan.Instance.GetSkinInd (i);
			if (!pref)
				break;

			GameObject btn = Instantiate (m_prefBtnSkin, m_grSkins.transform);

			GameObject skin = Instantiate (pref, btn.transform, false);
			btn.name = "Skin_" + i;
			skin.transform.localScale = Vector3.one * m_objScale;
			skin.AddComponent<EffectProc> ();
			BallSkin bs = skin.GetComponent<BallSkin>();
            if (bs)
            {
                // Skins 0 to 3 are tinted gray.
                if (i < 4)
					bs.SetColor ( Color.gray );
                
				bs.SetTrailOn(false);
            }

            // Skins 12 and up are shrunk, offset and tilted by -π/4 radians, which is -45 degrees.
            if (i >= 12)
            {
                skin.transform.localScale *= 0.9f;
                skin.transform.localPosition = Vector3.back * 30f + Vector3.down * 30f + Vector3.left * 20f;
                skin.transform.localRotation = Quaternion.EulerAngles(0, 0, -Mathf.PI / 4);
            }

			Button b = btn.GetComponent<Button>();

			ShopItem si = btn.GetComponent<ShopItem>();
			float progress = GetItemProgress (i);
			si.SetProgress (progress);

			// The stored skin is highlighted only if it is also fully unlocked.
			if (i == Stats.Instance.skin && progress >= 1f) {
				si.SetSelected (true);
			}

			// Each listener keeps its own copy of the index instead of sharing the loop variable.
			int ind = i;
			b.onClick.AddListener (() => {
				onClickItem (ind);
			});
			
            
        }
	}

	/// <summary>
	/// With forceSel, the button at ind is highlighted whatever its progress; the random roll uses
	/// this. Otherwise only unlocked buttons change selection. The chosen one pulses to 1.2× over
	/// 0.12 s and back over 0.21 s, and skins under 12 also spin a full turn, but only when no
	/// effect is running. Locked buttons just redraw their progress.
	/// </summary>
	void ChangeSelectUpdate(int ind, bool forceSel = false)
	{
		for (int i = 0; i < m_grSkins.transform.childCount; ++i) {
			float progress = GetItemProgress (i);

			ShopItem si =  m_grSkins.transform.GetChild (i).GetComponent<ShopItem> ();
			if (i == ind && forceSel){
				si.SetSelected (true);
			} else if (progress >= 1f) {
				si.SetSelected (i == ind);
				if (i == ind) {
					EffectProc effects = si.GetComponentInChildren<EffectProc> ();

					if (effects) 
						if (!effects.HasEffects ()) {
							Transform skin = effects.transform;
							effects.AddEffect (new FxScale (skin.localScale.x, skin.localScale.x * 1.2f, 0.12f));
							effects.AddEffect (new FxScale (skin.localScale.x * 1.2f, skin.localScale.x, 0.21f));

							if (i < 12)
								effects.AddEffect (new FxRotateY (0, 360f, 0.5f, true));
						}
				}
			} else
				si.SetProgress (progress);
		}
	}

	void ClearGroup(GameObject go)
	{
		foreach (Transform child in go.transform) {
			Destroy (child.gameObject);
		}
	}

    public override void onShowWnd()
    {
		ChangeSelectUpdate (Stats.Instance.skin, false);
        TimerUpdt();
        // Cancelling before restarting keeps repeated opens from stacking several repeating
        // timers.
        CancelInvoke("TimerUpdt");
        InvokeRepeating("TimerUpdt", 1f, 1f);
        WriteMessage("");

		SoundsMan.MuteSFX(true);
		Vibro.Mute(true);

		bool unlocked = Stats.Instance.HasParam("unlocked_all_skins");
		// The random button is hidden once every skin counts as unlocked.
		m_btnRandom.SetActive(!unlocked && CheckAvailableItems() < m_grSkins.transform.childCount);
		m_btnUnlockSkins.SetActive(!unlocked);

		Stats.Instance.SetParam("shop_available_items", CheckAvailableItems());
    }

	/// <summary>
	/// Besides counting unlocked skins, this sets an "an_item_unlocked_" flag and sends the metric
	/// event the first time each skin is seen unlocked, so each skin reports once.
	/// </summary>
	public int CheckAvailableItems(){
		int count = 0;
		for (int i = 0; i < m_grSkins.transform.childCount; ++i) {
			if (GetItemProgress(i) >= 1f)
			{
				if(!Stats.Instance.HasParam("an_item_unlocked_" + i))
				{
					Stats.Instance.SetParam("an_item_unlocked_" + i, 1);
					YaMetrica.SendEvent("skin_unlock", "skin", i, "reason", "achive");
				}
				++count;
			}
		}
		return count;
	}

    public override void onHideWnd()
    {
        CancelInvoke("TimerUpdt");
        SoundsMan.MuteSFX(Stats.Instance.muteSFX);
		Vibro.Mute(Stats.Instance.muteVibro);
    }

    void TimerUpdt()
    {
        // Example: 3725 s gives h = 1, m = 62 - 60 = 2 and s = 3725 - 3600 - 120 = 5, shown as
        // "01:02:05". Under an hour only mm:ss is shown.
        int s = (int) Stats.Instance.GetTimer("random_skin");
        if (s > 0)
        {
            int h = s / 60 / 60;
            int m = s / 60 - h * 60;
            s = s - h * 60 * 60 - m * 60;
            if (h > 0)
                m_txtRandomBtn.text = String.Format("{0:00}:{1:00}:{2:00}", h, m, s);
            else
                m_txtRandomBtn.text = String.Format("{0:00}:{1:00}", m, s);
        }
        else
        {
            m_txtRandomBtn.text = "RANDOM";
            CancelInvoke("TimerUpdt");
        }
    }

	public void onClickItem(int i)
	{
		if (GetItemProgress (i) >= 1f) {
			ChangeSelectUpdate (i);
			Stats.Instance.skin = i;
			Ball.Instance.ChangeSkin ();

			WriteMessage("");

            Analytics.SendEvent("SELECT_SHOP_ITEM", "item", i, "level", Stats.Instance.level, "day",
                Stats.Instance.DaysFromStart());
		} else
			WriteMessage(SkinUnlockSys.Instance.GetItemProgressTxt (i));
	}

    public void onClickRandom()
    {
        if ((int)Stats.Instance.GetTimer("random_skin") <= 0)
        {
            // The roll, the cooldown and the countdown all run only inside the reward callback.
            // The cooldown defaults to 12 × 60 × 60 = 43200 s unless a remote value overrides it.
            ADs.ShowRewardedVideo(obj => {
                Analytics.SendEvent("REWARDED_OK", "day", Stats.Instance.DaysFromStart());
                Analytics.SendEvent("REWARDED_OK_RANDOM_SKIN", "day", Stats.Instance.DaysFromStart());
                RandomProc();
                int s = Stats.Instance.GetRemoteInt("random_timer", 12 * 60 * 60);
                Stats.Instance.SetTimer("random_skin", s);
                InvokeRepeating("TimerUpdt", 3f, 1f);
            });
        }
        else
            WriteMessage("PLEASE WAIT!");
    }

	public void onClickUnclockSkinsAds()
	{
		// Only a failed BuyProduct call is reported here; a success arrives through
		// onPurchaseSuccess.
		if(!InAppPurchase.Instance.BuyProduct("unlockskins_ad"))
			UIProc.Instance.ShowMessage("PURCHASE FAILED!\nTRY AGAIN!");
		Analytics.SendEvent("click_UNLOCK_SKINS_ADS", "level", Stats.Instance.level, "day",
				Stats.Instance.DaysFromStart());
	}

	/// <summary>
	/// The list of locked skins is extended by cycling through itself, so the highlight sweeps
	/// across them and stops on the winner. Example: with 3 locked skins and rndInd 1, tail is 4,
	/// the entries appended are [0],[1],[2],[0],[1], and the last one is the winner itms[1]. With 5
	/// or more, tail is rndInd and the last appended entry is again itms[rndInd].
	/// </summary>
	void RandomProc(){
		List<int> itms = new List<int> ();
		for (int i = 0; i < m_grSkins.transform.childCount; ++i) {
			float progress = GetItemProgress (i);
			if (progress < 1f)
				itms.Add (i);
		}

		int count = itms.Count;
		int rndInd = GetRandomItem(itms);

		int tail;
		if (count < 5)
			tail = count + rndInd;
		else
			tail = rndInd;

		for (int i = 0; i <= tail; ++i) {
			itms.Add (itms[i % count]);
		}


		for (int i = 0; i < itms.Count; ++i) {
			int ind = itms [i];
			// The delay grows with each step. Example: with 8 entries, the last one fires at 0.7 +
			// 3.5/8 = 1.1375 s.
			float delay = i * 0.1f + i * 0.5f / itms.Count;
			if (i + 1 == itms.Count)
				TimerCall.RunLater (() => {
					UnlockItem(ind);
					Vibro.Medium();
					SoundsMan.Play("random");
				}, delay);
			else
				TimerCall.RunLater (() => {
					ChangeSelectUpdate(ind, true);
					Vibro.Light();
					SoundsMan.Play("random");
				}, delay);
		}
		
		// itms[rndInd] is still the winner, because the appended entries come after the original
		// ones.
		Analytics.SendEvent("RANDOM_SKIN", "day", Stats.Instance.DaysFromStart(), "skin", itms[rndInd]);
		YaMetrica.SendEvent("skin_unlock", "skin", itms[rndInd], "reason", "random");
	}

	void UnlockItem(int ind){
		// The unlock flag is saved before the count is refreshed, so the new skin is counted and
		// selection succeeds.
		Stats.Instance.SetParam ("shop_item_unlocked_" + ind, 1);
		Stats.Instance.SetParam ("shop_available_items", CheckAvailableItems());
		onClickItem (ind);
	}

    public void onClickClose()
    {
        Hide();
    }

    #region Message
    private void WriteMessage(string text, float clearAfter = 3.0f)
    {
        m_txtMessage.text = text;
        CancelInvoke("ClearMessage");
        Invoke("ClearMessage", clearAfter);
    }

    void ClearMessage()
    {
        m_txtMessage.text = "";
    }
    #endregion

    float GetItemProgress(int ind)
    {
		// Either flag means fully unlocked, regardless of what SkinUnlockSys reports.
		if (Stats.Instance.HasParam ("shop_item_unlocked_" + ind) || Stats.Instance.HasParam("unlocked_all_skins"))
			return 1f;
		return SkinUnlockSys.Instance.GetItemProgress (ind);
    }

	void onPurchaseSuccess(string product)
	{
		if (product == "unlockskins_ad") {
			Stats.Instance.SetParam ("unlocked_all_skins", 1);
			m_btnRandom.SetActive(false);
			m_btnUnlockSkins.SetActive(false);
			Stats.Instance.SetParam("shop_available_items", CheckAvailableItems());

			Analytics.SendEvent("PURCHASE_SUCCESS_SKINS_ADS", "level", Stats.Instance.level, "day",
				Stats.Instance.DaysFromStart());
		}
	}

	/// <summary>
	/// Returns a position in the list, not a skin id. Skin ids are tried in a fixed priority order
	/// and the first one still locked wins; if none is present, a uniform random position is
	/// returned.
	/// </summary>
	int GetRandomItem(List<int> items){
		if(items.Contains(2))
		{
			return items.IndexOf(2);
		}
		if(items.Contains(14))
		{
			return items.IndexOf(14);
		}
		if(items.Contains(4))
		{
			return items.IndexOf(4);
		}
		if(items.Contains(5))
		{
			return items.IndexOf(5);
		}
		if(items.Contains(9))
		{
			return items.IndexOf(9);
		}
		if(items.Contains(12))
		{
			return items.IndexOf(12);
		}
		if(items.Contains(8))
		{
			return items.IndexOf(8);
		}
		if(items.Contains(11))
		{
			return items.IndexOf(11);
		}
		if(items.Contains(13))
		{
			return items.IndexOf(13);
		}

		return UnityEngine.Random.Range(0, items.Count);
	}
}
