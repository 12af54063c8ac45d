/*
 * Holds a fixed table of fighter records keyed by string ids and looks them up by id. A single
 * FIGHTERS instance is built on the first lookup and kept in a static field, so every later call
 * scans that same array. Some records name other records through ammo_id or piece_id, and those
 * names must match an id in the table for a lookup of them to succeed.
 */
using System.Xml.Serialization;

/// <summary>
/// The base class XMLStoreClass is taken as given; the lookup below relies only on the zombies
/// array declared here.
/// </summary>
public class FIGHTERS : XMLStoreClass
{

	/// <summary>
	/// Each constant's value is identical to its name. These are the keys GetRecordFighter compares
	/// against, and the values used in ammo_id and piece_id links between records.
	/// </summary>
	public const string ZOMBIE_MAN = "ZOMBIE_MAN";
	public const string ZOMBIE_MAN2 = "ZOMBIE_MAN2";
	public const string ZOMBIE_MAN3 = "ZOMBIE_MAN3";
	public const string ZOMBIE_MAN4 = "ZOMBIE_MAN4";
	public const string ZOMBIE_DOGGY = "ZOMBIE_DOGGY";
	public const string ZOMBIE_DOGGY2 = "ZOMBIE_DOGGY2";
	public const string ZOMBIE_GIRL = "ZOMBIE_GIRL";
	public const string ZOMBIE_FATMAN = "ZOMBIE_FATMAN";
	public const string ZOMBIE_FATMAN2 = "ZOMBIE_FATMAN2";
	public const string ZOMBIE_BRIDENIKED = "ZOMBIE_BRIDENIKED";
	public const string ZOMBIE_BRIDESUPPORT = "ZOMBIE_BRIDESUPPORT";
	public const string ZOMBIE_BRIDE = "ZOMBIE_BRIDE";
	public const string ZOMBIE_BRIDE_BLACK = "ZOMBIE_BRIDE_BLACK";
	public const string ZOMBIE_BRIDE_BUKET = "ZOMBIE_BRIDE_BUKET";
	public const string ZOMBIE_ANOREXY = "ZOMBIE_ANOREXY";
	public const string ZOMBIE_POLICE1 = "ZOMBIE_POLICE1";
	public const string ZOMBIE_POLICE2 = "ZOMBIE_POLICE2";
	public const string ZOMBIE_BIRD1 = "ZOMBIE_BIRD1";
	public const string ZOMBIE_BIRD2 = "ZOMBIE_BIRD2";
	public const string ZOMBIE_PHOENIX = "ZOMBIE_PHOENIX";
	public const string ZOMBIE_PHOENIXPIECE = "ZOMBIE_PHOENIXPIECE";
	public const string ZOMBIE_SOLDIER1 = "ZOMBIE_SOLDIER1";
	public const string ZOMBIE_SOLDIER2 = "ZOMBIE_SOLDIER2";
	public const string ZOMBIE_MISSILE = "ZOMBIE_MISSILE";
	public const string ZOMBIE_ALPENIST = "ZOMBIE_ALPENIST";
	public const string ZOMBIE_KIRKA = "ZOMBIE_KIRKA";
	public const string ZOMBIE_KTULHU = "ZOMBIE_KTULHU";
	public const string ZOMBIE_HALF0 = "ZOMBIE_HALF0";
	public const string ZOMBIE_HALF = "ZOMBIE_HALF";

	/// <summary>
	/// The table has 29 records, one per constant, and no id repeats. If an id were repeated, the
	/// lookup would return only the earlier entry. Several entries share a visual with different
	/// stats, for example ZOMBIE_MAN3 reuses "zombie-man1" with force 50 and velocity 100, against
	/// 20 and 50 for ZOMBIE_MAN. Every entry has healthMax 100 and breaks 0.05. Each ammo_id target
	/// (ZOMBIE_BRIDE_BUKET, ZOMBIE_MISSILE, ZOMBIE_KIRKA) is itself an entry with die_on_hit set
	/// and mass 0.5.
	/// </summary>
	public RecordFighter[] zombies = new RecordFighter[]{
		new RecordFighter(){id=ZOMBIE_HALF0,visual="zombie-half0",
			stats = new RecordStats(){force=30,velocity=50,healthMax=100,breaks=0.05f,mass=1f,},
			prepare_time=1,
		},
		new RecordFighter(){id=ZOMBIE_GIRL,visual="zombie-girl",
			stats = new RecordStats(){force=20,velocity=90,healthMax=100,breaks=0.05f,mass=1.5f,},
		},
		new RecordFighter(){id=ZOMBIE_MAN,visual="zombie-man1",
			stats = new RecordStats(){force=20,velocity=50,healthMax=100,breaks=0.05f,mass=1.5f,},
		},
		new RecordFighter(){id=ZOMBIE_FATMAN,visual="zombie-fatman",
			stats = new RecordStats(){force=30,velocity=40,healthMax=100,breaks=0.05f,mass=1.5f,},
		},
		new RecordFighter(){id=ZOMBIE_MAN2,visual="zombie-man2",
			stats = new RecordStats(){force=20,velocity=45,healthMax=100,breaks=0.05f,mass=1.5f,},
		},
		new RecordFighter(){id=ZOMBIE_DOGGY,visual="zombie-doggy",
			stats = new RecordStats(){force=10,velocity=120,healthMax=100,breaks=0.05f,mass=1.5f,},
		},
		new RecordFighter(){id=ZOMBIE_DOGGY2,visual="zombie-doggy2",
			stats = new RecordStats(){force=10,velocity=180,healthMax=100,breaks=0.05f,mass=1.5f,},
		},
		new RecordFighter(){id=ZOMBIE_KTULHU,visual="zombie-ktulhu",
			stats = new RecordStats(){force=40,velocity=50,healthMax=100,breaks=0.05f,mass=2.0f,},
			prepare_time=2f,
		},
		new RecordFighter(){id=ZOMBIE_BRIDENIKED,visual="zombie-bride-niked",
			stats = new RecordStats(){force=30,velocity=100,healthMax=100,breaks=0.05f,mass=1.5f,},
		},
		new RecordFighter(){id=ZOMBIE_MAN3,visual="zombie-man1",
			stats = new RecordStats(){force=50,velocity=100,healthMax=100,breaks=0.05f,mass=1.5f,},
		},
		new RecordFighter(){id=ZOMBIE_BRIDESUPPORT,visual="zombie-bride-support",
			stats = new RecordStats(){force=40,velocity=120,healthMax=100,breaks=0.05f,mass=1.5f,},
		},
		new RecordFighter(){id=ZOMBIE_BRIDE,visual="zombie-bride",
			stats = new RecordStats(){force=60,velocity=80,healthMax=100,breaks=0.05f,mass=1.5f,},
		},
		new RecordFighter(){id=ZOMBIE_BRIDE_BLACK,visual="zombie-bride-black",
			stats = new RecordStats(){force=60,velocity=150,healthMax=100,breaks=0.05f,mass=2.5f,},
			ammo_id=ZOMBIE_BRIDE_BUKET,ammo_dt=1f,
		},
		new RecordFighter(){id=ZOMBIE_BRIDE_BUKET,visual="zombie-bride-buket",
			stats = new RecordStats(){force=2,velocity=250,healthMax=100,breaks=0.05f,mass=0.5f,},
			die_on_hit=true,
		},
		new RecordFighter(){id=ZOMBIE_ANOREXY,visual="zombie-anorexy",
			stats = new RecordStats(){force=30,velocity=100,healthMax=100,breaks=0.05f,mass=1.5f,},
		},
		new RecordFighter(){id=ZOMBIE_FATMAN2,visual="zombie-fatman2",
			stats = new RecordStats(){force=50,velocity=100,healthMax=100,breaks=0.05f,mass=1.5f,},
		},
		new RecordFighter(){id=ZOMBIE_MAN4,visual="zombie-man2",
			stats = new RecordStats(){force=20,velocity=80,healthMax=100,breaks=0.05f,mass=1.5f,},
		},
		new RecordFighter(){id=ZOMBIE_SOLDIER1,visual="zombie-soldier1",
			stats = new RecordStats(){force=80,velocity=100,healthMax=100,breaks=0.05f,mass=2.5f,},
			ammo_id=ZOMBIE_MISSILE,ammo_dt=2f,
		},
		new RecordFighter(){id=ZOMBIE_SOLDIER2,visual="zombie-soldier2",
			stats = new RecordStats(){force=90,velocity=130,healthMax=100,breaks=0.05f,mass=1.5f,},
		},
		new RecordFighter(){id=ZOMBIE_MISSILE,visual="zombie-missile",
			stats = new RecordStats(){force=5,velocity=250,healthMax=100,breaks=0.05f,mass=0.5f,},
			die_on_hit=true,
		},
		new RecordFighter(){id=ZOMBIE_BIRD1,visual="zombie-bird1",
			stats = new RecordStats(){force=40,velocity=110,healthMax=100,breaks=0.05f,mass=1.5f,},
		},
		new RecordFighter(){id=ZOMBIE_ALPENIST,visual="zombie-alpenist",
			stats = new RecordStats(){force=80,velocity=60,healthMax=100,breaks=0.05f,mass=2.5f,},
			ammo_id=ZOMBIE_KIRKA,ammo_dt=5f,
			piece_id=ZOMBIE_KIRKA,piece_count=1
		},
		new RecordFighter(){id=ZOMBIE_KIRKA,visual="zombie-kirka",
			stats = new RecordStats(){force=5,velocity=200,healthMax=100,breaks=0.05f,mass=0.5f,},
			die_on_hit=true,
		},
		new RecordFighter(){id=ZOMBIE_HALF,visual="zombie-half",
			stats = new RecordStats(){force=80,velocity=90,healthMax=100,breaks=0.05f,mass=2.0f,},
			prepare_time=1,
		},
		new RecordFighter(){id=ZOMBIE_POLICE1,visual="zombie-police1",
			stats = new RecordStats(){force=90,velocity=120,healthMax=100,breaks=0.05f,mass=1.5f,},
		},
		new RecordFighter(){id=ZOMBIE_POLICE2,visual="zombie-police2",
			stats = new RecordStats(){force=100,velocity=100,healthMax=100,breaks=0.05f,mass=2.5f,},
			ammo_id=ZOMBIE_MISSILE,ammo_dt=1.5f,
		},
		new RecordFighter(){id=ZOMBIE_BIRD2,visual="zombie-bird1",
			stats = new RecordStats(){force=80,velocity=200,healthMax=100,breaks=0.05f,mass=1.5f,},
		},
		new RecordFighter(){id=ZOMBIE_PHOENIX,visual="zombie-phoenix",
			stats = new RecordStats(){force=120,velocity=100,healthMax=100,breaks=0.05f,mass=1.5f,},
			piece_id=ZOMBIE_PHOENIXPIECE,piece_count=3,			
		},
		new RecordFighter(){id=ZOMBIE_PHOENIXPIECE,visual="zombie-phoenix-piece",
			stats = new RecordStats(){force=40,velocity=250,healthMax=100,breaks=0.05f,mass=0.5f,},
		},
	};

	/// <summary>
	/// This cache starts as null and is filled by the first GetRecordFighter call. Nothing resets
	/// it, so one array serves every lookup.
	/// </summary>
	static FIGHTERS fighters = null;

	/// <summary>
	/// Returns the first record whose id equals fighter_id, or null when none does. RecordFighter
	/// can be returned as null, so it is a reference type and callers get the stored object itself.
	/// Changing that object therefore changes what every later lookup of the same id sees. For
	/// example, "ZOMBIE_KIRKA" is found as the 23rd entry after 22 failed comparisons.
	/// </summary>
	public static RecordFighter GetRecordFighter(string fighter_id)
	{
		// The instance is created lazily, so the array is built only when a record is first asked
		// for.
		if (fighters == null) {
			fighters = new FIGHTERS();
		}
		// The string == operator compares ordinally and is case-sensitive, so "zombie_man" matches
		// nothing. Every stored id is non-null, so a null fighter_id never matches and falls
		// through.
		foreach(var f in fighters.zombies) {
			if (f.id == fighter_id) {
				return f;
			}
		}
		// An unknown, misspelled or null id ends here, and callers must handle the null result.
		return null;
	}
}
