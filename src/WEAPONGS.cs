public class WEAPONGS
{
	public const string SWAMP = "SWAMP";
	public const string GRENADE = "GRENADE";
	public const string MINE = "MINE";
	public const string WIRE = "WIRE";
	public const string WIRE_FENCE = "WIRE_FENCE";

	/// <summary>
	/// SWAMP, GRENADE, MINE and WIRE are the arena awards. A visual names the prefab
	/// Obstacles/ + the visual upper-cased, and the icon visual + ".png". WIRE_FENCE is the fence of TOWER_SMALL: it
	/// spreads WIRE round the tower.
	/// </summary>
	public RecordWeapong[] weapongs = new RecordWeapong[]{
		// slows enemies to 40% while they are in it
		new RecordWeapong(){id=SWAMP,visual="swamp",
			radiusMin=0,radiusMax=100,
			statsRatio=new RecordStats(){velocity=-0.6f},
			lifetime=15,
		},
		// blows up everyone near it at once
		new RecordWeapong(){id=GRENADE,visual="grenade",
			radiusMin=0,radiusMax=150,
			stats=new RecordStats(){health=-100},
			useBase=true,
			lifetime=0.5f,
		},
		// waits for the first enemy that steps on it
		new RecordWeapong(){id=MINE,visual="mine",
			radiusMin=0,radiusMax=60,
			stats=new RecordStats(){health=-100},
			useBase=true,
			stepCount=1,
		},
		// slows enemies to 30% and wears out after ten of them
		new RecordWeapong(){id=WIRE,visual="wire",
			radiusMin=0,radiusMax=50,
			statsRatio=new RecordStats(){velocity=-0.7f},
			stepCount=10,
		},
		new RecordWeapong(){id=WIRE_FENCE,
			item_id=WIRE,item_count=8,
			radiusMin=130,radiusMax=150,
		},
	};

	static WEAPONGS weapongsList = null;

	/// <summary>
	/// Builds the list on the first call. Unknown or null ids give null.
	/// </summary>
	public static RecordWeapong GetRecordWeapong(string weapong_id)
	{
		if (weapongsList == null) {
			weapongsList = new WEAPONGS();
		}
		foreach(var w in weapongsList.weapongs) {
			if (w.id == weapong_id) {
				return w;
			}
		}
		return null;
	}
}
