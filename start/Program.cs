// Does the engine's part: builds the scene, runs typed commands and frames, prints the screen.
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

// Builds the scene once; the shop and the parent of its skin buttons are kept for the commands.
Scene scene = Scene.Build();
wndShop shop = scene.m_shop;
Transform grid = shop.m_grSkins.transform;
string line;
while ((line = Console.ReadLine()) != null && line != "quit")
{
	// Appending " 0" gives every command a second word, so a bare wait parses as 0 and a bare item
	// as item 0; a word that isn't a number also leaves n at 0.
	string[] cmd = (line + " 0").Split(' ');
	float.TryParse(cmd[1], out float n);
	switch (cmd[0])
	{
		case "shop": shop.Show(true); break;
		// An index outside the grid fails the guard and falls through to the help text; item 2.7
		// clicks child 2.
		case "item" when n >= 0 && n < grid.childCount: Click(grid.GetChild((int)n).gameObject); break;
		case "random": Click(shop.m_btnRandom); break;
		case "unlock": Click(shop.m_btnUnlockSkins); break;
		case "close": Click(scene.m_btnClose); break;
		case "offer": Console.WriteLine("offer shown: " + scene.m_offer.CheckShow()); break;
		case "wait":
			// Runs 1/16-second frames with matching sleeps so wall-clock timers move too; wait 1
			// is 16 frames, and wait 0.1 is 2.
			for (; n > 0; n -= 1 / 16f)
			{
				Thread.Sleep(62);
				Engine.Step(1 / 16f);
			}
			break;
		default:
			Console.WriteLine("commands: shop, item N, random, unlock, close, offer, wait S, quit");
			continue;
	}
	Print(scene.m_root.transform);
	if (Ball.Instance.m_skin)
		Console.WriteLine("Ball: " + Ball.Instance.m_skin.name);
}

void Click(GameObject button)
{
	// A button that is inactive, or sits under an inactive parent, ignores the click, as a closed
	// window's buttons would.
	if (button.activeInHierarchy)
		button.GetComponent<Button>().onClick.Invoke();
}

void Print(Transform parent)
{
	// Walks active objects depth first. A shop item prints its progress text while that text is
	// shown, otherwise unlocked, adds highlighted when selected, and its children are skipped;
	// other objects print only a non-empty Text of their own.
	foreach (Transform t in parent)
		if (t.gameObject.activeSelf)
		{
			ShopItem item = t.GetComponent<ShopItem>();
			Text text = t.GetComponent<Text>();
			if (item)
				text = item.m_txtProgress.gameObject.activeSelf ? item.m_txtProgress : null;
			if (item || text && text.text != "")
				Console.WriteLine(t.gameObject.name + ": " + (text ? text.text : "unlocked")
					+ (item && item.m_selection.activeSelf ? ", highlighted" : ""));
			if (!item)
				Print(t);
		}
}

// The game's scene, its fields set as the editor sets them.
public class Scene
{
	public GameObject m_root = new GameObject("Scene");
	public wndShop m_shop;
	public wndOffer m_offer;
	public GameObject m_btnClose;

	static GameObject Make(string name, Component parent)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent?.transform);
		return go;
	}

	static GameObject MakeButton(string name, Component parent, Action onClick, string label = "")
	{
		GameObject go = Make(name, parent);
		go.AddComponent<Button>().onClick.AddListener(onClick);
		Make(name, go.transform).AddComponent<Text>().text = label;
		return go;
	}

	public static Scene Build()
	{
		var scene = new Scene();
		Transform root = scene.m_root.transform;
		// The root stays inactive while parts are wired, so no Awake runs before every field is
		// set.
		scene.m_root.SetActive(false);
		scene.m_root.AddComponent<InAppPurchase>();
		scene.m_root.AddComponent<SkinUnlockSys>();
		BallSkinMan skins = scene.m_root.AddComponent<BallSkinMan>();
		// Sixteen parentless skin prefabs, each with a Trail child, at indexes 0 to 15.
		for (int i = 0; i < 16; i++)
		{
			BallSkin bs = Make("Skin" + i, null).AddComponent<BallSkin>();
			bs.m_trail = Make("Trail", bs);
			skins.m_skins.Add(bs.gameObject);
		}
		Make("Ball", root).AddComponent<Ball>();
		UIProc ui = scene.m_root.AddComponent<UIProc>();
		ui.m_txtMessage = Make("MessageBox", root).AddComponent<Text>();
		ui.m_txtMessage.gameObject.SetActive(false);

		wndShop shop = scene.m_shop = Make("Shop", root).AddComponent<wndShop>();
		shop.gameObject.SetActive(false);
		shop.m_grSkins = Make("Grid", shop);
		// A parentless item template: its label Text serves as the progress text, next to a
		// Selection child.
		ShopItem item = MakeButton("Skin", null, null).AddComponent<ShopItem>();
		item.m_txtProgress = item.GetComponentInChildren<Text>();
		item.m_selection = Make("Selection", item);
		shop.m_prefBtnSkin = item.gameObject;
		shop.m_btnRandom = MakeButton("Random", shop, shop.onClickRandom);
		shop.m_txtRandomBtn = shop.m_btnRandom.transform.GetComponentInChildren<Text>();
		shop.m_btnUnlockSkins = MakeButton("Unlock", shop, shop.onClickUnclockSkinsAds, "UNLOCK ALL SKINS");
		scene.m_btnClose = MakeButton("Close", shop, shop.onClickClose, "CLOSE");
		shop.m_txtMessage = Make("Message", shop).AddComponent<Text>();

		wndOffer offer = scene.m_offer = Make("Offer", root).AddComponent<wndOffer>();
		offer.gameObject.SetActive(false);
		offer.m_txtBtn = Make("Buy", offer).AddComponent<Text>();
		offer.m_txtSave = Make("Save", offer).AddComponent<Text>();
		// Wakes the root's components in the order they were added, then the active children; Shop
		// and Offer stay inactive and are not woken here.
		scene.m_root.SetActive(true);
		return scene;
	}
}
