/*
 * Holds the game's texts under keys, each with an English and a Russian version, and looks one up
 * by key for callers such as RecordWeapong. The table is built on the first lookup and kept in a
 * static field. Lookups scan it in order, so with a duplicate key the first entry wins.
 */
using System;

/// <summary>
/// A text of the game in every language, found by its key.
/// </summary>
[Serializable]
public class RecordLocalization
{
	public string id;
	public StringLocalized text;

	/// <summary>
	/// Stays null until the first getStringLoc call fills it, and is then shared by every caller.
	/// </summary>
	static RecordLocalization[] texts = null;

	static RecordLocalization Loc(string id, string en, string ru)
	{
		return new RecordLocalization(){ id=id, text=new StringLocalized(){ en=en, ru=ru } };
	}

	static void Init()
	{
		// A weapon's name is keyed by its id, and its description by the id followed by ":about",
		// matching how RecordWeapong builds its keys.
		texts = new RecordLocalization[]{
			Loc("EVENT_LEVELUP","NEW LEVEL!","НОВЫЙ УРОВЕНЬ!"),
			Loc("popup-star1","FIRST STAR!","ПЕРВАЯ ЗВЕЗДА!"),
			Loc("popup-star2","SECOND STAR!","ВТОРАЯ ЗВЕЗДА!"),
			Loc("popup-star3","THIRD STAR!","ТРЕТЬЯ ЗВЕЗДА!"),
			Loc("ADD-MONEY","Coins added to your account:","На ваш счёт зачислены монеты:"),
			Loc("IAP-FAIL","The purchase failed. Please try again later.","Покупка не удалась. Попробуйте позже."),
			Loc("home-grade-title","HOME UPGRADE","УКРЕПИТЬ ДОМ"),
			Loc("home-grade-desc","Each coin adds one health point to your home for this arena.","Каждая монета добавляет дому одно очко здоровья на эту арену."),

			Loc("SWAMP","SWAMP","БОЛОТО"),
			Loc("SWAMP:about","Zombies wade slowly through it. It dries up after a while.","Зомби еле бредут через него. Со временем высыхает."),
			Loc("GRENADE","GRENADE","ГРАНАТА"),
			Loc("GRENADE:about","Blows up every zombie around the spot where it lands.","Взрывает всех зомби вокруг места падения."),
			Loc("MINE","MINE","МИНА"),
			Loc("MINE:about","Lies in wait and blows up the first zombie that steps on it.","Ждёт и взрывает первого зомби, который на неё наступит."),
			Loc("WIRE","BARBED WIRE","КОЛЮЧАЯ ПРОВОЛОКА"),
			Loc("WIRE:about","Holds zombies back until they tear it apart.","Задерживает зомби, пока они её не порвут."),
		};
	}

	/// <summary>
	/// Builds the list on the first call. An unknown key gives a text that is the key itself in
	/// every language.
	/// </summary>
	public static StringLocalized getStringLoc(string key)
	{
		if (texts == null) {
			Init();
		}
		foreach(var t in texts) {
			if (t.id == key) {
				return t.text;
			}
		}
		// A new record is made on each call, so the table itself is not changed. For example,
		// "WIRE:info" gives "WIRE:info" in both languages.
		return new StringLocalized(){ en=key, ru=key };
	}
}
