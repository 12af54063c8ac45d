using UnityEngine;
using System;

/// <summary>
/// Shared helpers: the language, text formatting, and the menus and popups put before the camera
/// under ROOT.
/// </summary>
public class PUBLIC {
	private static string language = "ENGLISH";
	private static GameObject menuBuy = null;
	private static GameObject menuHome = null;

	public static string Language() {
		return language;
	}

	public static void SetLanguage(string lang) {
		language = lang;
	}

	/// <summary>
	/// Starts with a dot, so ObjectLocalized cuts it off again at the next change: "title.png" is
	/// "title.ru.png" in Russian.
	/// </summary>
	public static string getLocalSuffix() {
		if (language == "RUSSIAN")
			return ".ru";
		return string.Empty;
	}

	/// <summary>
	/// The first number in the name, e.g. "questpoint-12" gives 12; -1 when there is none.
	/// </summary>
	public static int getIndex(string name) {
		string digits = string.Empty;
		foreach (char c in name) {
			if (char.IsDigit(c))
				digits += c;
			else if (digits.Length > 0)
				break;
		}
		if (digits.Length < 1)
			return -1;
		return int.Parse(digits);
	}

	/// <summary>
	/// Breaks the text into lines of at most lineLength characters between words.
	/// </summary>
	public static string formatString(string str, int lineLength) {
		string res = string.Empty;
		string line = string.Empty;
		foreach (string word in str.Split(' ')) {
			if (line.Length > 0 && line.Length + 1 + word.Length > lineLength) {
				res += line + "\n";
				line = word;
			} else if (line.Length > 0) {
				line += " " + word;
			} else {
				line = word;
			}
		}
		return res + line;
	}

	public static void SendMessageDown(string message) {
		ObjBase.SendMessageDown(message);
	}

	/// <summary>
	/// Puts the prefab 10 units before the camera under ROOT and returns its script T, added when the
	/// prefab has none.
	/// </summary>
	private static T Open<T>(string name) where T : Component {
		ObjBase.initROOT();
		Transform camTr = Camera.mainCamera.transform;
		GameObject obj = GameObject.Instantiate(Resources.Load(name), camTr.position + Vector3.forward * 10, camTr.rotation) as GameObject;
		obj.transform.parent = ObjBase.ROOT.transform;
		T script = obj.GetComponent<T>();
		if (script == null)
			script = obj.AddComponent<T>();
		return script;
	}

	private static void SetText(GameObject obj, string name, string str) {
		GameObject[] objs = ObjBase.findWithNameDeepSet(obj, name);
		if (objs != null) {
			foreach (GameObject textObj in objs) {
				ObjectText text = textObj.GetComponent<ObjectText>();
				text.setTextAll(str);
				text.redraw();
			}
		}
	}

	public static void OutMenu(string name) {
		Open<Menu>(name);
	}

	/// <summary>
	/// A popup that fades out over time seconds and then closes itself; with pause it is a menu and
	/// holds the game paused while it shows.
	/// </summary>
	public static GameObject OutMenu(string name, float time, bool pause) {
		ObjBase popup = pause ? Open<Menu>(name) : Open<ObjBase>(name);
		iTween.FadeTo(popup.gameObject, iTween.Hash("alpha", 0f, "time", time, "oncomplete", "delete"));
		return popup.gameObject;
	}

	public static void OutPopupStart(int arenaN, uint time1, uint time2, uint time3) {
		GameObject popup = OutMenu("POPUP-START", 3f, false);
		SetText(popup, "txt-arena", arenaN.ToString());
		SetText(popup, "txt-time1", time1.ToString());
		SetText(popup, "txt-time2", time2.ToString());
		SetText(popup, "txt-time3", time3.ToString());
	}

	public static void OutPopupScore(uint sec) {
		SetText(OutMenu("POPUP-SCORE", 2f, false), "txt", sec.ToString());
	}

	/// <summary>
	/// A level-up that ACCOUNT queued for the current level is shown first and removed; the results
	/// follow when that menu closes.
	/// </summary>
	public static void OutMenuResults(RecordAward award, ArenaResult result, ArenaResult bestResult) {
		string eventId = "EVENT_LEVELUP" + ACCOUNT.GetLevel();
		AccountEvent levelUp = ACCOUNT.GetEvent(eventId);
		if (levelUp != null) {
			ACCOUNT.RemoveEvent(eventId);
			Open<MenuLevelUp>("MENU-LEVELUP").Init((uint)levelUp.val, () => OutMenuResults(award, result, bestResult));
		} else {
			Open<MenuArenaWin>("MENU-ARENA-WIN").Init(award, result, bestResult);
		}
	}

	public static void OutMessage(string title, string message, string strValue) {
		Open<MenuMessage>("MENU-MESSAGE").Init(title, message, strValue);
	}

	/// <summary>
	/// The buy dialog hides itself on close and is reopened by its Init, so one instance is kept.
	/// </summary>
	public static void OutMenuBuy(string weapong_id) {
		if (menuBuy == null)
			menuBuy = Open<MenuBuyWeapong>("MENU-BUY-WEAPONG").gameObject;
		menuBuy.GetComponent<MenuBuyWeapong>().Init(weapong_id);
	}

	/// <summary>
	/// The home dialog also hides itself on close, but its Init does not reopen it: the old one is
	/// deleted and a new one opened.
	/// </summary>
	public static void OutMenuHomeUpgrade(FighterTower home) {
		if (menuHome != null)
			ObjBase.Delete(menuHome);
		MenuHomeUpgrade menu = Open<MenuHomeUpgrade>("MENU-HOME-UPGRADE");
		menu.Init(home);
		menuHome = menu.gameObject;
	}

	public static void OpenMenuIAP() {
		Open<MenuIAP>("MENU-IAP");
	}

	public static void OpenMenuIAP(string title) {
		Open<MenuIAP>("MENU-IAP").Init(title);
	}
}
