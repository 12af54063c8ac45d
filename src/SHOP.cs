using System.Collections.Generic;

public class SHOP
{
	/// <summary>
	/// One lot per weapon; require_arena is the arena whose award is that weapon.
	/// </summary>
	public LotItem[] lots = new LotItem[]{
		new LotItem(){id=WEAPONGS.SWAMP,cost=new Money(){ingame=5},require_arena="SCENE-03",require_level=1},
		new LotItem(){id=WEAPONGS.GRENADE,cost=new Money(){ingame=10},require_arena="SCENE-06",require_level=1},
		new LotItem(){id=WEAPONGS.MINE,cost=new Money(){ingame=10},require_arena="SCENE-09",require_level=2},
		new LotItem(){id=WEAPONGS.WIRE,cost=new Money(){ingame=15},require_arena="SCENE-12",require_level=2},
	};

	/// <summary>
	/// One point of home health.
	/// </summary>
	public LotItem homeGrade = new LotItem(){id="HOME_GRADE",cost=new Money(){ingame=1}};

	static SHOP shop = null;

	static SHOP getShop()
	{
		if (shop == null) {
			shop = new SHOP();
		}
		return shop;
	}

	public static LotItem GetLotItem(string id)
	{
		foreach(var lot in getShop().lots) {
			if (lot.id == id) {
				return lot;
			}
		}
		return null;
	}

	/// <summary>
	/// The lots the player can buy now: stars in the lot's arena and the lot's level reached.
	/// Null when there are none.
	/// </summary>
	public static LotItem[] GetLotItems()
	{
		List<LotItem> open = new List<LotItem>();
		foreach(var lot in getShop().lots) {
			if (ACCOUNT.GetStars(lot.require_arena) > 0 && ACCOUNT.GetLevel() >= lot.require_level) {
				open.Add(lot);
			}
		}
		if (open.Count < 1) {
			return null;
		}
		return open.ToArray();
	}

	public static LotItem GetLotHomeGrade()
	{
		return getShop().homeGrade;
	}
}
