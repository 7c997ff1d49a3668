/*
 * Builds a fresh scene for each test, drives the shop and offer windows by clicking buttons and
 * stepping frames, and checks widget states, saved params and the captured console log. Saved
 * params and the log reset for each test, but statics such as the singletons and engine lists
 * carry over.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, as the tests share singletons.
public class ShopTests
{
	StringWriter m_log = new StringWriter();
	Scene m_scene;
	wndShop m_shop;

	public ShopTests()
	{
		// xUnit makes a new instance for each test, so this clear and the log capture run before
		// every test.
		PlayerPrefs.DeleteAll();
		Console.SetOut(m_log);
	}

	void Open(int level = 1)
	{
		Stats.Instance.SetParam("level", level);
		m_scene = Scene.Build();
		m_shop = m_scene.m_shop;
		m_shop.Show(true);
	}

	static void Wait(float seconds)
	{
		// Steps frames without sleeping, so wall-clock timers move only when a test sleeps;
		// Wait(1) is 16 frames.
		for (; seconds > 0; seconds -= 1 / 16f)
			Engine.Step(1 / 16f);
	}

	/// <summary>
	/// Fires the listeners even on inactive buttons, unlike the console program's Click.
	/// </summary>
	static void Click(GameObject button) => button.GetComponent<Button>().onClick.Invoke();
	ShopItem Item(int i) => m_shop.m_grSkins.transform.GetChild(i).GetComponent<ShopItem>();
	bool Lit(int i) => Item(i).m_selection.activeSelf;
	int Available() => Stats.Instance.GetParamInt("shop_available_items", 0);
	string Log => m_log.ToString();

	void AllUnlocked()
	{
		Assert.Equal(16, Available());
		Assert.False(m_shop.m_btnRandom.activeSelf || m_shop.m_btnUnlockSkins.activeSelf);
	}

	[Fact]
	public void OpenShop()
	{
		Stats.Instance.skin = 1;
		Open(10);
		BallSkin skin3 = Item(3).GetComponentInChildren<BallSkin>();
		Transform skin12 = Item(12).GetComponentInChildren<BallSkin>().transform;
		Assert.True(skin3.m_color.Equals(Color.gray) && !skin3.m_trail.activeSelf);
		Assert.True(skin12.localScale.x < 361 && skin12.localRotation.euler.z < 0);
		// Skin 3 unlocks at level 15, so level 10 gives 10/15, shown truncated as 66%.
		Assert.Equal("66%", Item(3).m_txtProgress.text);
		Assert.True(Lit(1));
		Assert.Equal("RANDOM", m_shop.m_txtRandomBtn.text);
		Assert.Equal(3, Available());
		SoundsMan.Play("click");
		Vibro.Light();
		Assert.DoesNotMatch("sound|vibrate", Log);
		m_shop.Show(true);
		// Exactly one logged skin_unlock is for skin 2, so showing the shop again must not log it
		// a second time.
		Assert.Single(Log.Split("skin_unlock"), s => s.StartsWith(" skin=2 reason=achive"));
	}

	[Fact]
	public void PickSkin()
	{
		Stats.Instance.skin = 2;
		Open(5);
		Assert.False(Lit(2));
		Click(Item(1).gameObject);
		Assert.True(Lit(1) && !Lit(0));
		Assert.Equal("Skin1", Ball.Instance.m_skin.name);
		Assert.True(Item(1).GetComponentInChildren<EffectProc>().HasEffects());
		Assert.Contains("Analytics: SELECT_SHOP_ITEM item=1", Log);
		Click(Item(2).gameObject);
		Assert.Equal(1, Stats.Instance.skin);
		// Locked skin 2 keeps skin 1 selected, and the message names its threshold, 5 * 2 = 10.
		Assert.Equal("REACH LEVEL 10 TO UNLOCK", m_shop.m_txtMessage.text);
		Wait(3);
		Assert.Equal("", m_shop.m_txtMessage.text);
	}

	[Fact]
	public void RandomSkin()
	{
		Open();
		Click(m_shop.m_btnRandom);
		Assert.Contains("REWARDED_OK day=0\nAnalytics: REWARDED_OK_RANDOM_SKIN", Log);
		Wait(4);
		Assert.True(Lit(2));
		Assert.Equal(2, Available());
		Assert.Equal("12:00:00", m_shop.m_txtRandomBtn.text);
		Click(m_shop.m_btnRandom);
		Assert.Equal("PLEASE WAIT!", m_shop.m_txtMessage.text);
		// A zero-second timer has already ended, so the next roll is allowed.
		Stats.Instance.SetTimer("random_skin", 0);
		Click(m_shop.m_btnRandom);
		Wait(4);
		Assert.Equal(14, Stats.Instance.skin);
		Assert.Equal(3, Available());
		// At level 75 even skin 15 reaches its threshold, 5 * 15 = 75.
		Open(75);
		Assert.False(m_shop.m_btnRandom.activeSelf);
	}

	[Fact]
	public void UnlockAllSkinsByPurchase()
	{
		Open();
		Click(m_shop.m_btnUnlockSkins);
		// Initialize resets Store.Pay to false, so this first purchase is refused.
		Assert.Equal("PURCHASE FAILED!\nTRY AGAIN!", UIProc.Instance.m_txtMessage.text);
		Assert.Contains("click_UNLOCK_SKINS_ADS", Log);
		Assert.Equal(1, Available());
		Store.Pay = true;
		Click(m_shop.m_btnUnlockSkins);
		AllUnlocked();
		Assert.Contains("PURCHASE_SUCCESS_SKINS_ADS", Log);
	}

	[Fact]
	public void RestoredPurchase()
	{
		Open();
		// Calls the callback that InAppPurchase gave Store.Initialize, as a restore would.
		Store.ReportOwned("unlockskins_ad");
		AllUnlocked();
	}

	[Fact]
	public void CloseShop()
	{
		Stats.Instance.SetParam("muteSFX", 1);
		Stats.Instance.SetTimer("random_skin", 3725);
		Open();
		// 3725 s is 1 h 2 min 5 s, and the time left is rounded up.
		Assert.Equal("01:02:05", m_shop.m_txtRandomBtn.text);
		// Timers use the wall clock, so only this sleep lets a second pass: about 3723.9 s left
		// rounds up to 3724.
		Thread.Sleep(1000);
		Wait(1);
		Assert.Equal("01:02:04", m_shop.m_txtRandomBtn.text);
		Stats.Instance.SetTimer("random_skin", 100);
		Wait(1);
		Assert.Equal("01:40", m_shop.m_txtRandomBtn.text);
		Click(m_scene.m_btnClose);
		Assert.False(m_shop.gameObject.activeSelf);
		Stats.Instance.SetTimer("random_skin", 0);
		Wait(2);
		Assert.Equal("01:40", m_shop.m_txtRandomBtn.text);
		Vibro.Light();
		SoundsMan.Play("click");
		Assert.EndsWith("vibrate: light\n", Log);
	}

	bool ShowOffer(int day, int ads = 3)
	{
		// Backdates the saved first day so DaysFromStart returns day, and dates the ad count today
		// so GetTempVarInt reads it.
		PlayerPrefs.SetString("first_day", DateTime.Today.AddDays(-day).ToString("yyyy-MM-dd"));
		Stats.Instance.SetParam("ad_impr_interstitial_daily", ads);
		PlayerPrefs.SetString("ad_impr_interstitial_daily_day", DateTime.Today.ToString("yyyy-MM-dd"));
		m_scene ??= Scene.Build();
		return m_scene.m_offer.CheckShow();
	}

	[Fact]
	public void RemoveAdsOffer()
	{
		Assert.True(ShowOffer(21));
		wndOffer offer = m_scene.m_offer;
		Assert.Equal("REMOVE ADS $2.99", offer.m_txtBtn.text);
		Assert.Equal("You save 40%", offer.m_txtSave.text);
		Assert.Equal(21, Stats.Instance.GetParamInt("offr_last_day_show", 0));
		Assert.Equal(1, Stats.Instance.GetParamInt("offr_show_count", 0));
		Store.Products["removeadoffer"].price = 4.59f;
		offer.Show(true);
		Assert.Equal("", offer.m_txtSave.text);
		Assert.True(offer.m_txtSave.gameObject.activeSelf);
		Store.Products.Remove("removead");
		offer.Show(true);
		Assert.False(offer.m_txtSave.gameObject.activeSelf);
	}

	[Fact]
	public void OfferConditions()
	{
		Assert.False(ShowOffer(20));
		Assert.False(ShowOffer(21, 4));
		Assert.True(ShowOffer(21));
		Assert.False(ShowOffer(21));
		Assert.False(ShowOffer(22));
		// Clears the show count so only the ad removal can block day 23; removead sets adsRemoved
		// through Owned.
		Stats.Instance.SetParam("offr_show_count", 0);
		Store.ReportOwned("removead");
		Assert.False(ShowOffer(23));
	}
}
