public class TOWERS
{
	public const string HOME_SMALL = "HOME_SMALL";
	public const string HOME_MEDIUM = "HOME_MEDIUM";
	public const string HOME_LARGE = "HOME_LARGE";
	public const string TOWER_SMALL = "TOWER_SMALL";

	/// <summary>
	/// defence is the percentage of each hit the home shrugs off.
	/// </summary>
	public RecordTower[] towers = new RecordTower[]{
		new RecordTower(){id=HOME_SMALL,radius=80,
			stats = new RecordStats(){healthMax=300,defence=0},
		},
		new RecordTower(){id=HOME_MEDIUM,radius=90,
			stats = new RecordStats(){healthMax=400,defence=10},
		},
		new RecordTower(){id=HOME_LARGE,radius=100,
			stats = new RecordStats(){healthMax=500,defence=20},
		},
		new RecordTower(){id=TOWER_SMALL,radius=100,
			stats = new RecordStats(){healthMax=600,defence=30},
			obstacle_ids = new string[]{ WEAPONGS.WIRE_FENCE },
		},
	};

	static TOWERS towersList = null;

	/// <summary>
	/// Builds the list on the first call. Unknown or null ids give null.
	/// </summary>
	public static RecordTower GetRecordTower(string tower_id)
	{
		if (towersList == null) {
			towersList = new TOWERS();
		}
		foreach(var t in towersList.towers) {
			if (t.id == tower_id) {
				return t;
			}
		}
		return null;
	}
}
