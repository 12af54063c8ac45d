/*
 * Holds a built-in table of one map with 21 arenas. Each arena has a visual, a tower, a list of
 * enemy ids, and three per-star awards and time values that curve helpers compute when the table
 * is built. A lazily created static instance backs the public static accessors, and each accessor
 * creates it first if needed. Lookups walk the maps in array order and treat all arenas as one
 * flat sequence, so flat indexes and the next arena depend on that order. A private loader can
 * swap the table for one read from an XML file through the base class.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

public class MAPS : XMLStoreClass
{
	/// <summary>
	/// The initializer calls CalcAward and CalcTimeStars with the number written in each entry, not
	/// the entry's position. Reordering arenas moves their flat indexes and next-arena links but
	/// keeps their awards and times.
	/// </summary>
	RecordMap[] maplist= new RecordMap[]{
		new RecordMap() { 
			id="MAP1",
			name="map1",
			arenas=new RecordArena[]{
				new RecordArena() { id="SCENE-01",visual="scene-arena-71" ,awards=CalcAward(1), time_per_star = CalcTimeStars(1),tower_id="HOME_SMALL",
					enemy_ids=new string[]{ "ZOMBIE_MAN2","ZOMBIE_MAN","ZOMBIE_HALF0"}
				},
				new RecordArena() { id="SCENE-02",visual="scene-arena-72",awards=CalcAward(2), time_per_star = CalcTimeStars(2),tower_id="HOME_SMALL",
					enemy_ids=new string[]{ "ZOMBIE_MAN","ZOMBIE_HALF0","ZOMBIE_FATMAN","ZOMBIE_GIRL"}
				},
				new RecordArena() { id="SCENE-03",visual="scene-arena-73",awards=CalcAward(3,"SWAMP",10), time_per_star = CalcTimeStars(3),tower_id="HOME_SMALL",
					enemy_ids=new string[]{ "ZOMBIE_HALF0","ZOMBIE_FATMAN","ZOMBIE_GIRL","ZOMBIE_DOGGY"}
				},
				new RecordArena() { id="SCENE-04",visual="scene-arena-20",awards= CalcAward(4),  time_per_star = CalcTimeStars(4), tower_id="HOME_MEDIUM",
					enemy_ids=new string[]{ "ZOMBIE_MAN","ZOMBIE_FATMAN","ZOMBIE_DOGGY"}
				},
				new RecordArena() { id="SCENE-05",visual="scene-arena-20",awards=CalcAward(5), time_per_star = CalcTimeStars(5),tower_id="HOME_MEDIUM" ,
					enemy_ids=new string[]{ "ZOMBIE_MAN","ZOMBIE_MAN2","ZOMBIE_DOGGY","ZOMBIE_KTULHU","ZOMBIE_BRIDENIKED"}
				},
				new RecordArena() { id="SCENE-06",visual="scene-arena-20",awards=CalcAward(6,"GRENADE",10), time_per_star = CalcTimeStars(6),tower_id="HOME_MEDIUM" ,
					enemy_ids=new string[]{ "ZOMBIE_MAN","ZOMBIE_MAN2","ZOMBIE_DOGGY2","ZOMBIE_BRIDENIKED","ZOMBIE_KTULHU"}
				},
				new RecordArena() { id="SCENE-07",visual="scene-arena-30",awards=CalcAward(7), time_per_star = CalcTimeStars(7),tower_id="HOME_LARGE",
					enemy_ids=new string[]{ "ZOMBIE_BRIDE"    ,"ZOMBIE_GIRL"      ,"ZOMBIE_BRIDESUPPORT"   ,"ZOMBIE_MAN2"   ,"ZOMBIE_MAN3"  ,"ZOMBIE_DOGGY" }
				},		
				new RecordArena() { id="SCENE-08",visual="scene-arena-30",awards=CalcAward(8), time_per_star = CalcTimeStars(8),tower_id="HOME_LARGE", 
					enemy_ids=new string[]{ "ZOMBIE_BRIDE"    ,"ZOMBIE_GIRL"      ,"ZOMBIE_BRIDESUPPORT"   ,"ZOMBIE_MAN2"   ,"ZOMBIE_MAN3"  ,"ZOMBIE_DOGGY2"  }
				},		
				new RecordArena() { id="SCENE-09",visual="scene-arena-30" ,awards= CalcAward(9,"MINE",10), time_per_star = CalcTimeStars(9),tower_id="HOME_LARGE",
					enemy_ids=new string[]{ "ZOMBIE_GIRL"      ,"ZOMBIE_BRIDESUPPORT"   ,"ZOMBIE_MAN2"   ,"ZOMBIE_MAN3"   ,"ZOMBIE_BRIDE_BLACK","ZOMBIE_DOGGY2"  }
				},		
				new RecordArena() { id="SCENE-10",visual="scene-arena-41",awards=CalcAward(10), time_per_star = CalcTimeStars(10),tower_id="TOWER_SMALL",
					enemy_ids=new string[]{ "ZOMBIE_MAN4"   ,"ZOMBIE_ANOREXY","ZOMBIE_SOLDIER2","ZOMBIE_DOGGY2"}
				},		
				new RecordArena() { id="SCENE-11",visual="scene-arena-42",awards=CalcAward(11), time_per_star = CalcTimeStars(11),tower_id="TOWER_SMALL",
					enemy_ids=new string[]{ "ZOMBIE_MAN4"   ,"ZOMBIE_ANOREXY","ZOMBIE_SOLDIER2","ZOMBIE_DOGGY2" , "ZOMBIE_SOLDIER1"}
				},		
				new RecordArena() { id="SCENE-12",visual="scene-arena-43",awards=CalcAward(12,"WIRE",10), time_per_star = CalcTimeStars(12),tower_id="TOWER_SMALL",
					enemy_ids=new string[]{ "ZOMBIE_SOLDIER1"  ,"ZOMBIE_ANOREXY","ZOMBIE_SOLDIER2","ZOMBIE_DOGGY2"   , "ZOMBIE_SOLDIER1"}
				},		
				new RecordArena() { id="SCENE-13",visual="scene-arena-50",awards=CalcAward(13), time_per_star = CalcTimeStars(13),tower_id="TOWER_SMALL",
					enemy_ids=new string[]{ "ZOMBIE_ANOREXY"   ,"ZOMBIE_FATMAN2" ,"ZOMBIE_BIRD1"    ,"ZOMBIE_DOGGY"    }
				},		
				new RecordArena() { id="SCENE-14",visual="scene-arena-50",awards=CalcAward(14), time_per_star = CalcTimeStars(14),tower_id="TOWER_SMALL",
					enemy_ids=new string[]{ "ZOMBIE_ANOREXY"   ,"ZOMBIE_FATMAN2" ,"ZOMBIE_BIRD1"    ,"ZOMBIE_ALPENIST" }
				},		 
				new RecordArena() { id="SCENE-15",visual="scene-arena-50",awards=CalcAward(15), time_per_star = CalcTimeStars(15),tower_id="TOWER_SMALL",
					enemy_ids=new string[]{ "ZOMBIE_ANOREXY"  ,"ZOMBIE_FATMAN2" ,"ZOMBIE_BIRD2"    ,"ZOMBIE_ALPENIST"}
				},		
				new RecordArena() { id="SCENE-16",visual="scene-arena-61",awards=CalcAward(16), time_per_star = CalcTimeStars(16),tower_id="TOWER_SMALL",
					enemy_ids=new string[]{ "ZOMBIE_POLICE1"   ,"ZOMBIE_HALF"    ,"ZOMBIE_MAN3"   }
				},		
				new RecordArena() { id="SCENE-17",visual="scene-arena-62",awards=CalcAward(17), time_per_star = CalcTimeStars(17),tower_id="TOWER_SMALL",
					enemy_ids=new string[]{ "ZOMBIE_POLICE1"  ,"ZOMBIE_HALF"    ,"ZOMBIE_MAN3"    ,"ZOMBIE_BIRD2"   }
				},		
				new RecordArena() { id="SCENE-18",visual="scene-arena-63",awards=CalcAward(18), time_per_star = CalcTimeStars(18),tower_id="TOWER_SMALL",
					enemy_ids=new string[]{ "ZOMBIE_POLICE1" ,"ZOMBIE_HALF"   ,"ZOMBIE_MAN3"    ,"ZOMBIE_BIRD2"    ,"ZOMBIE_POLICE2"}
				},		
				new RecordArena() { id="SCENE-19",visual="scene-arena-10",awards=CalcAward(19), time_per_star = CalcTimeStars(19),tower_id="TOWER_SMALL",
					enemy_ids=new string[]{ "ZOMBIE_FATMAN2"  ,"ZOMBIE_BRIDESUPPORT"      ,  "ZOMBIE_PHOENIX" ,"ZOMBIE_BIRD2"    ,"ZOMBIE_MAN2"},
				},		
				new RecordArena() { id="SCENE-20",visual="scene-arena-10",awards=CalcAward(20), time_per_star = CalcTimeStars(20),tower_id="TOWER_SMALL",
					enemy_ids=new string[]{ "ZOMBIE_FATMAN2" ,"ZOMBIE_BRIDESUPPORT"   ,"ZOMBIE_PHOENIX"    ,  "ZOMBIE_MAN2" }
				},		
				new RecordArena() { id="SCENE-21",visual="scene-arena-10",awards=CalcAward(21), time_per_star = CalcTimeStars(21),tower_id="TOWER_SMALL",
					enemy_ids=new string[]{ "ZOMBIE_FATMAN2" ,"ZOMBIE_BRIDESUPPORT"   ,"ZOMBIE_PHOENIX"    ,  "ZOMBIE_MAN2" ,"ZOMBIE_PHOENIX"}
				}	
			}
		}
	};

	/// <summary>
	/// Shared instance used by the static accessors; null until Init or the first accessor call.
	/// </summary>
	static MAPS maps = null;

	public static void Init()
	{
		// Each call replaces the shared instance with a new one rebuilt from the field
		// initializer.
		maps = new MAPS();
	}
	// Empiricamente 3, 10 y 15 oleadas se consigue que el juego sea difcil (tres estrellas) en el 75% de los casos (poigo 6).
	// Con estas cuatro condiciones se consigue la parabola que nos marca la dificultad en la gestin de oleadas 
	public static float CalcFrequency(int arenaN)
	{
		// Fits a curve C+Gamma*N/(1+Beta*N) that passes through 3 at N=0, w*p=7.5 at N=o6=6, and
		// w=10 at N=a=15.
		float f = 3;
		float w = 10;//Waves
		float a = 15;//Arenas
		float p = 0.75f;//Probabilidad
		float o6 = 6;//OLEADA
		
		float A=a;
		float P=w*p;
		float W=w;
		float C=f;
		
		// With these constants Alpha=4.5/7≈0.643, Beta≈0.113 and Gamma=1.26, so N=6 gives
		// 3+7.56/1.68=7.5 and N=15 gives 3+18.9/2.7=10.
		float Alpha=(P-C)/(W-C);
		float Beta=(Alpha*A-o6)/(o6*A*(1-Alpha));
		float Gamma=(P-C)*(1+Beta*o6)/o6;
		
		float N=arenaN;
		// Without the cap the curve keeps rising toward C+Gamma/Beta≈14.1, so every arena past 15
		// returns exactly 10.
		return Mathf.Min(C+Gamma*N/(1+Beta*N),W);
	}
	static RecordAward[] CalcAward(int arenaN)
	{
		// Money-only awards: item_id is null and every item count is 0.
		return CalcAward( arenaN, null,0 );
	}
	static RecordAward[] CalcAward(int arenaN, string item_id, uint item_count)
	{
		// item_count/3 is already integer division on a uint, so the floor changes nothing. For 10
		// items, item1=3 and item2=10-6=4, so the three awards carry 3, 3 and 4, which sum to
		// item_count.
		uint item1=(uint)Mathf.Floor(item_count/3);
		uint item2 = item_count - 2*item1;
		
		// Index 0 is the one-star award and gives no money. The two- and three-star awards each
		// give arenaN in-game money, e.g. 12 for arena 12.
		return new RecordAward[]{ 
			new RecordAward(){money = new Money(){ingame = arenaN*0}, item_id=item_id ,item_count=item1},
			new RecordAward(){money = new Money(){ingame = arenaN*1}, item_id=item_id ,item_count=item1},
			new RecordAward(){money = new Money(){ingame = arenaN*1}, item_id=item_id ,item_count=item2},
		};
	}
	static float parabola(int arenaN, int valueMin, int valueMax)
	{
		int arenaMin = 1;
		int arenaMax = 15;
		// The formula reduces to a*(N-1)^2+valueMin with a=(valueMax-valueMin)/196, since 196 is
		// (15-1)^2. It gives valueMin at arena 1 and valueMax at arena 15, and keeps growing after
		// 15: the range 45..150 reaches about 259.3 at arena 21.
		float a = (valueMax-valueMin)/(Mathf.Pow(arenaMax,2)-2*arenaMin*arenaMax+Mathf.Pow(arenaMin,2));
		float b = -2*a*arenaMin;
		float c = valueMin+a*arenaMin;
		return a*Mathf.Pow(arenaN,2)+b*arenaN+c;
	}
	static uint[] CalcTimeStars(int arenaN)
	{
		// Each value is rounded to the nearest multiple of 5. For arena 8 and the range 45..150,
		// 0.536*49+45≈71.25, /5=14.25, rounds to 14, times 5 gives 70.
		return new uint[]{
			(uint)Mathf.Round(parabola(arenaN,45,150) / 5.0f)*5,
			(uint)Mathf.Round(parabola(arenaN,60,180) / 5.0f)*5,
			(uint)Mathf.Round(parabola(arenaN,90,200) / 5.0f)*5,
		};
	}


	/// <summary>
	/// Scans maps in order and returns the map holding the arena with this id, or null if no arena
	/// matches.
	/// </summary>
	public RecordMap getRecordMap(string arenaID)
	{
		foreach(RecordMap rmap in maplist)
		{
			foreach(RecordArena map in rmap.arenas)
			{
				if(map.id == arenaID)
				{
					return rmap;
				}
			}
		}
		return null;
	}
	public RecordArena getArena(string id)
	{
		if(maplist != null)
		foreach (RecordMap rmap in maplist)
		{
			if(rmap != null )
				foreach (RecordArena map in rmap.arenas)
				{
					// Skips null maps and null arenas and returns the first arena whose id
					// matches.
					if (map!=null && map.id == id)
						return map;
				}
		}
		return null;
	}
	/// <summary>
	/// num is a zero-based position across all maps in order, so 0 is SCENE-01 and 20 is SCENE-21.
	/// Any num at or beyond the total count returns null.
	/// </summary>
	public RecordArena getArena(uint num)
	{
		int c = 0;
		if(maplist != null)
		for(int mapi=0;mapi<maplist.Length;mapi++)
		{
			RecordMap rmap = maplist[mapi];
			for(int arenai = 0;arenai<rmap.arenas.Length; arenai++)
			{
				RecordArena map = rmap.arenas[arenai];
				if(c==num)
					return map;
				c++;
			}
		}
		return null;
	}
	public RecordArena getArenaNext(string arena_id)
	{
		RecordArena r_arena=null;
		// Flattens every arena into one list and returns the entry after the matching one.
		ArrayList total = new ArrayList();
		for(int i = 0;i<maplist.Length;i++)
		{
			for(int j = 0;j<maplist[i].arenas.Length;j++)
			{
				total.Add(maplist[i].arenas[j]);
			}
		}
		// Stopping at Count-1 means the last arena has no successor and yields null, as does an
		// unknown id. The loop does not stop at a match, so with duplicate ids the last match
		// wins.
		for(int i =0;i<total.Count-1;i++)
		{
			var item = (RecordArena)total[i];
			if(item.id == arena_id)
				r_arena = (RecordArena)total[i+1];
		}
		return r_arena;
	}
	public int getArenaIndex(string arena_id)
	{
		int r_arena=-1;
		int first = 0;
		for(int i = 0;i<maplist.Length;i++)
		{
			for(int j = 0;j<maplist[i].arenas.Length;j++)
			{
				if(maplist[i].arenas[j].id == arena_id)
					r_arena = first+j;
			}
			// first is the flat offset of map i's first arena, so position j in map i becomes
			// first+j. The result is -1 if the id is absent, and the last match wins.
			first += maplist[i].arenas.Length;
		}
		return r_arena;
	}
	public uint getArenaCount(string mapID)
	{
		uint c = 0;
		if(maplist != null)
		for(int mapi=0;mapi<maplist.Length;mapi++)
		{
			RecordMap rmap = maplist[mapi];
			// A null mapID counts arenas in every map; otherwise it sums the arenas of every map
			// with that id, and returns 0 if none has it.
			if(rmap.id == mapID || mapID == null)
				c+=(uint)rmap.arenas.Length;
		}
		return c;
	}
	public RecordAward getAward(uint arenaNumber, uint stars)
	{
		// arenaNumber is one-based, hence the -1 to reach getArena's zero-based position.
		RecordAward[] awards = getArena(arenaNumber-1).awards;
		// Stars 1..3 select the three awards built by CalcAward. Stars 0 is rejected first because
		// stars-1 on a uint would wrap to a huge value.
		if(awards!=null && stars>0 && stars-1 < awards.Length)
			return awards[stars-1];
		else 
			return null;
	}
	public RecordAward getAward(string arena_id, uint stars)
	{
		// Uses the same star selection as the numeric overload, but finds the arena by id.
		RecordAward[] awards = getArena(arena_id).awards;
		if(awards!=null && stars>0 && stars-1 < awards.Length)
			return awards[stars-1];
		else 
			return null;
	}
		
	string FileName()
	{
		// Name of the file that load reads and writes.
		return "0-maps.xml";
	}
	void load()
	{
		// A non-null result from the base class replaces the built-in table; otherwise the
		// built-in table is written to the file.
		RecordMap[] maplist_ = (RecordMap[])LoadAndSave(maplist,FileName());
		if(maplist_ != null)
		{
			maplist = maplist_;
		}
		else
		{
			SaveToXml(maplist,FileName());
		}
	}

	// STATIC USER INTERFACE

	public static RecordArena GetRecordArena(string id)
	{
		// Every static accessor follows this pattern: create the shared instance on first use,
		// then call the matching instance method.
		if (maps == null)
			Init();
		return maps.getArena(id);
	}
	public static RecordArena GetRecordArena(uint n)
	{
		if (maps == null)
			Init();
		return maps.getArena(n);
	}
	public static uint GetArenaCount(string mapID)
	{
		if (maps == null)
			Init();
		return maps.getArenaCount(mapID);
	}
	public static uint GetArenaCount()
	{
		if (maps == null)
			Init();
		// Passing null counts the arenas of every map.
		return maps.getArenaCount(null);
	}
	public static RecordAward GetAward(uint arenaNum, uint stars)
	{
		if (maps == null)
			Init();
		// arenaNum is one-based here, unlike GetRecordArena(uint), which is zero-based.
		return maps.getAward(arenaNum,stars);
	}
	public static RecordAward GetAward(string arena_id, uint stars)
	{
		if (maps == null)
			Init();
		return maps.getAward( arena_id, stars);
	}
	public static RecordMap GetRecordMap(string arenaID)
	{
		if (maps == null)
			Init();
		return maps.getRecordMap( arenaID);
	}

	public static RecordArena GetRecordArenaNext(string arena_id)
	{
		if (maps == null)
			Init();
		return maps.getArenaNext( arena_id);
	}
	public static int GetArenaIndex(string arena_id)
	{
		if (maps == null)
			Init();
		return maps.getArenaIndex(arena_id);
	}
	public static string GetAwardArenaId(string weapong_id)
	{
		uint count = GetArenaCount();
		// Walks arenas in flat order by zero-based index and asks each arena record for its award,
		// passing 3.
		for(uint i = 0 ; i<count ; i++)
		{
			RecordArena map = GetRecordArena( i);
			RecordAward award = map.		getAward(3);
			// Returns the id of the first arena whose award item_id equals weapong_id. Arenas with
			// a null award are skipped, and the method returns null if none matches.
			if(award!=null 
				&& award.item_id == weapong_id)
			{
				return map.id;
			}
		}
		return null;
	}
}
