/*
 * Decides when to offer a discounted remove-ads purchase and fills in the offer window's labels.
 * CheckShow gates the offer on store and ad state and on remote limits, records the showing, then
 * calls Show, after which onShowWnd sets the price and savings text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class wndOffer : Window
{
    public Text m_txtBtn;
    public Text m_txtSave;

    void Start()
    {

    }

	public override void onShowWnd()
	{
		m_txtBtn.text = "REMOVE ADS " + InAppPurchase.Instance.GetItemPrice("removeadoffer");
		var itemOriginal = InAppPurchase.Instance.GetItemByName("removead");
		var itemSpecial = InAppPurchase.Instance.GetItemByName("removeadoffer");
		if (itemOriginal != null && itemSpecial != null)
		{
			// Saving is one minus the ratio of offer to regular price, times 100; the int cast
			// truncates the fraction.
			int percentSale = (int)((1.0f - itemSpecial.price / itemOriginal.price) * 100.0f);
			// Savings under 10% leave an empty label that still stays active.
			if (percentSale >= 10)
			{
				m_txtSave.text = "You save " + percentSale + "%";
			}
			else
			{
				m_txtSave.text = "";
			}
			m_txtSave.gameObject.SetActive(true);
		}
		else
		{
			m_txtSave.gameObject.SetActive(false);
		}
	}

	public bool CheckShow()
	{
		if (!InAppPurchase.Instance.IsInitialized() || Stats.Instance.adsRemoved)
			return false;

		int lastShowDay = Stats.Instance.GetParamInt("offr_last_day_show", 0);
		int curday = Stats.Instance.DaysFromStart();
		int iImprInter = Stats.Instance.GetTempVarInt("ad_impr_interstitial_daily", 0);
		int showCount = Stats.Instance.GetParamInt("offr_show_count", 0);

		int showAdsCount = Stats.Instance.GetRemoteInt("offer_show_ads_count", 3);
		int showCountRemote = Stats.Instance.GetRemoteInt("offer_show_count", 1);
		int firstDayShow = Stats.Instance.GetRemoteInt("offer_first_day_show", 21);

		// Shows at most once per day, not before firstDayShow, only when today's interstitial
		// count exactly equals showAdsCount, and while total showings stay under the remote cap.
		if ((curday - lastShowDay > 0)
			&& (curday >= firstDayShow)
			&& (iImprInter == showAdsCount)
			&& (showCount < showCountRemote))
		{
			// Day and count are stored before showing, so another call later today returns false.
			Stats.Instance.SetParam("offr_last_day_show", curday);

			Stats.Instance.ParamIncInt("offr_show_count", 1);

			Show(true);
			return true;
		}

		return false;
	}

}
