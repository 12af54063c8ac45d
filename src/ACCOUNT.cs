/*
 * Keeps the player's progress (money, per-arena results and weapon stock counts) in a
 * RecordAccount that is read from and written to an encrypted save file. It also keeps a separate
 * in-memory queue of account events such as level-ups. The static methods lazily create one shared
 * ACCOUNT, whose constructor loads the file, and pass calls on to the instance methods that change
 * the record. Only AddMoney, DecMoney and Save write to disk; arena results and weapon changes
 * stay in memory until Save is called. The player level comes from the total stars, and addResults
 * queues a level-up event when that total reaches a new level. AUDIO picks death sound clips from
 * Resources by fighter id.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections;
using System;

public class ACCOUNT : XMLStoreClass {
	// message types:
	public const String	MESSAGE_CHANGED = "MESSAGE_ACCOUNT_CHANGED";
	
	/// <summary>
	/// Static and never saved, so queued events are shared by every instance and outlive Reset.
	/// </summary>
	private static AccountEvent[]	events = null;
	private RecordAccount record = null;
	/// <summary>
	/// Becomes true only after a load that returns a record or after a save; create() leaves it
	/// false, so Exist reports whether this account has a file behind it.
	/// </summary>
	private bool fileExist = false;
	
	public ACCOUNT() {
		// Loading in the constructor means every lazy new ACCOUNT() in the static accessors reads
		// the save file.
		load();
	}
	
	public static int MAX_CREW_LEN = 5;
	
	private string getFileName() {
		return "account.save";
	}
	
	public void save() {
		SaveToEncrypted(record, getFileName());
		fileExist = true;
	}
	
	public void load() {
		// A null result (no file or unreadable data) leaves record unchanged, and the check below
		// then builds a fresh one.
		var s = (RecordAccount)LoadFromEncrypted( typeof(RecordAccount), getFileName() );
		if ( s!=null ) {
			record = s;
			fileExist = true;
		}
		// set base values
		if ( record == null ) {
			create();
		}
	}
	
	public bool Exist() {
		return fileExist;
	}
	
			
	public void create() {
		record = new RecordAccount();
		// Money is created up front so AddMoney always has a value to add to.
		record.money = new Money();
		Debug.Log("--->> ACCOUNT.create: " + record );
	}
	
	/// <summary>
	/// Sums the cumulative kill counts of all arenas, since addResults adds each run's kills to
	/// enemy_count.
	/// </summary>
	public uint getEnemyCount() {
		if (record.arena_results==null) return 0;
		uint sum = 0;
		foreach ( ArenaResult arena in record.arena_results ) sum += arena.enemy_count;
		return sum;
	}
	
	/// <summary>
	/// The map id is not used; the match is by arena id alone, and the first match is returned.
	/// </summary>
	public ArenaResult getArenaResult(string mapID, string arenaID) {
		if (record.arena_results==null) return null;
		foreach ( ArenaResult arena in record.arena_results ) if (arena.arena_id == arenaID ) return arena;
		return null;
	}
	
	public uint getStars(string arena_id) {
		RecordArena arena = MAPS.GetRecordArena( arena_id );
		if ( arena != null ) {
			var map = MAPS.GetRecordMap( arena.id );
			// The result lookup depends only on the arena id; a missing arena or result gives 0.
			ArenaResult result = getArenaResult(map.id, arena.id);
			if ( result != null ) return result.stars;
		}
		return 0;
	}
	
	public uint getStars( uint level ) {
		// Levels are one-based here: level 1 reads the arena at index 0.
		RecordArena arena = MAPS.GetRecordArena( level-1 );
		if ( arena == null ) return 0;
		var map = MAPS.GetRecordMap( arena.id );
		ArenaResult result = getArenaResult(map.id, arena.id);
		if ( result != null ) return result.stars;
		return 0;
	}
	
	public uint getStars() {
		uint sum = 0;
		if (record.arena_results==null) return 0;
		foreach ( ArenaResult arena in record.arena_results ) {
			// Null entries are skipped, so they add no stars.
			if (arena != null) sum += arena.stars;
		}
		return sum;
	}
	
	public uint getLevel() {
		var stars = getStars();
		// Integer division gives one level per 9 stars: 0 to 8 stars is level 1, 9 is level 2, 20
		// is level 3.
		return (uint)Mathf.Max( 1, 1 + Mathf.FloorToInt( stars / 9 ) );
	}
	
	private AccountEvent LevelUpEvent(uint level) {
		AccountEvent e = new AccountEvent();
		// Appending the level keeps each level's event id distinct, so AddEvent does not merge a
		// level-2 event into a level-3 one.
		e.id = "EVENT_LEVELUP" + level;
		e.message = RecordLocalization.getStringLoc( "EVENT_LEVELUP" ).getString();
		e.val = level;
		return e;
	}
	
	public void addResults(string mapID, string arenaID, uint stars, uint enemy_count, float time) {
		// The level is read through the static accessor before the merge and compared again after
		// it.
		var last_level = GetLevel();
		
		if ( mapID == null ) mapID = MAPS.GetRecordMap( arenaID ).id;
		ArenaResult result = new ArenaResult();
		result.arena_id = arenaID;
		result.stars = stars;
		result.time = time;
		// score starts as this run's kill count and is later kept as the best single run.
		result.score = enemy_count;
		result.enemy_count = enemy_count;
		if (record.arena_results == null) {
			record.arena_results = new ArenaResult[] { result };
		} else {
			ArenaResult finded = null;
			foreach (ArenaResult arena in record.arena_results)
				if (arena.arena_id == arenaID) finded = arena;
			if ( finded != null ) {
				// Merge rule: stars, score and time keep the best value, while enemy_count
				// accumulates; e.g. stored 2 stars, score 30, count 30, then a run with 3 stars
				// and 20 kills gives 3 stars, score 30, count 50.
				finded.stars = (uint)Mathf.Max(stars, finded.stars);
				finded.score = (uint)Mathf.Max(enemy_count, finded.score);
				finded.enemy_count += enemy_count;
				finded.time = Mathf.Max(time, finded.time);
			} else {
				// The array grows by one: the old entries are copied and the new result takes the
				// last slot.
				ArenaResult[] list = new ArenaResult[record.arena_results.Length+1];
				record.arena_results.CopyTo( list, 0 );
				list[ list.Length-1 ] = result;
				record.arena_results = list;
			}
		}
		// E.g. 8 stars plus a first 3-star clear of a new arena gives 11 stars, raising level 1 to
		// 2 and queuing EVENT_LEVELUP2 with val 2.
		if ( last_level < GetLevel() ) AddEvent( LevelUpEvent( GetLevel() ) );
	}
	
	public uint getCompleteArenaCount() {
		if (record.arena_results==null) return 0;
		uint count = 0;
		for (int i=0; i<record.arena_results.Length; i++) {
			ArenaResult arena = record.arena_results[i];
			// An arena counts as complete only with at least one star.
			if ( arena.stars > 0 ) count++;
		}
		return count;
	}
	
	public Weapong getWeapong( string weapong_id ) {
		if ( record.weapongs != null ) {
			foreach ( Weapong w in record.weapongs ) {
				if ( w != null && w.id == weapong_id ) return w;
			}
		}
		return null;
	}
	
	public uint getWeapongCount( string weapong_id ) {
		var w = getWeapong( weapong_id );
		if ( w != null ) return w.count;
		return 0;
	}
	
	public void addWeapongCount( string weapong_id, int count ) {
		// A null id or a zero count is a no-op.
		if ( weapong_id == null || count == 0 ) return;
		var w = getWeapong( weapong_id );
		if ( w != null ) {
			// A negative count that meets or exceeds the stock removes the entry: with 3 held, -5
			// or -3 removes it, while -2 leaves 1.
			if ( count < 0 && Mathf.Abs(count) >= w.count ) removeWeapong( w.id );
			else w.count = (uint)(w.count+count);
		} else {
			// A negative count for a weapon that is not held is ignored.
			if ( count > 0 ) {
				w = new Weapong();
				w.id = weapong_id;
				w.count = (uint)count;
				if ( record.weapongs == null ) {
					record.weapongs = new Weapong[] { w };
				} else {
					Weapong[] list = new Weapong[record.weapongs.Length+1];
					record.weapongs.CopyTo( list, 0 );
					// The new weapon goes in the extra last slot of the copied array.
					list[record.weapongs.Length] = w;
					record.weapongs = list;
				}
			}
		}
	}
	
	public void removeWeapong( string weapong_id ) {
		if ( record.weapongs!= null ) {
			ArrayList list = new ArrayList();
			for ( int i=0; i<record.weapongs.Length; i++) {
				// The rebuild also drops null entries and entries with a zero count, not just the
				// given id.
				if ( record.weapongs[i] != null && record.weapongs[i].count>0 && record.weapongs[i].id != weapong_id) list.Add( record.weapongs[i] );
			}
			// An empty list becomes null, which getWeapong and the count getters treat as holding
			// nothing.
			if ( list.Count < 1 ) record.weapongs = null;
			else {
				record.weapongs = new Weapong[ list.Count ];
				for( int i=0; i<list.Count; i++) record.weapongs[i] = (Weapong)list[i];
			}
		}
	}
	
	//------------------------------------------------
	public string ToString() {
		return "ACCOUNT[ money=" + record.money + "]";
	}
	
	//static section ------------------------------
	private static ACCOUNT 	account = null;
	
	/// <summary>
	/// A null map id makes addResults resolve it from the arena; the result is not saved here.
	/// </summary>
	public static void AddResults( string arena_id, uint stars, uint enemy_killed, float lifeTime ) {
		if ( account == null ) account = new ACCOUNT();
		account.addResults( null, arena_id, stars, enemy_killed, lifeTime );
	}
	
	public static void AddResults( uint arena_index, uint stars, uint enemy_killed, float lifeTime ) {
		if ( account == null ) account = new ACCOUNT();
		// The index is turned into an arena id through MAPS before recording.
		String arena_id = MAPS.GetRecordArena(arena_index).id;
		account.addResults( null, arena_id, stars, enemy_killed, lifeTime );
	}
	
	public static ArenaResult GetResults( string arena_id ) {
		if ( account == null ) account = new ACCOUNT();
		ArenaResult[] list = account.record.arena_results;
		if ( list != null) foreach ( ArenaResult l in list ) { if ( l.arena_id == arena_id ) return l; }
		return null;
	}
	
	public static ArenaResult GetResults( uint arena_index ) {
		if ( account == null ) account = new ACCOUNT();
		ArenaResult[] list = account.record.arena_results;
		// The index is a position in the stored results array, which grows in the order arenas
		// were first recorded.
		if ( list != null && list.Length > arena_index ) return list[ arena_index ];
		return null;
	}
	
	public static uint GetLevel() {
		if ( account == null ) account = new ACCOUNT();
		return account.getLevel();
	}
	
	public static void AddMoney( Money dMoney ) {
		if ( account == null ) account = new ACCOUNT();
		// The sum from Money.Add replaces the stored money, and the whole record is saved at once;
		// the change message is sent only when a root object exists.
		account.record.money = dMoney.Add( account.record.money );
		account.save();
		
		if ( ObjBase.ROOT != null ) ObjBase.ROOT.GetComponent<ROOT>().MessageManager( MESSAGE_CHANGED );
	}
		
	public static void DecMoney( Money dMoney ) {
		if ( account == null ) account = new ACCOUNT();
		// Each currency is negated (e.g. ingame 100 becomes -100), so a decrease goes through
		// AddMoney and saves and notifies the same way.
		Money negMoney = new Money();
		negMoney.ingame = 0-dMoney.ingame;
		negMoney.real = 0-dMoney.real;
		negMoney.special = 0-dMoney.special;
		AddMoney( negMoney );
	}
	
	public static Money getMoney() {
		if ( account == null ) account = new ACCOUNT();
		return account.record.money;
	}
	
	public static uint GetStars(uint level) {
		if ( account == null ) account = new ACCOUNT();
		return account.getStars( level );
	}
	
	public static uint GetStars(string arend_id) {
		if ( account == null ) account = new ACCOUNT();
		return account.getStars( arend_id );
	}
	public static uint GetStars() {
		if ( account == null ) account = new ACCOUNT();
		return account.getStars();
	}
	
	public static uint GetScore( string arena_id ) {
		if ( account == null ) account = new ACCOUNT();
		// Returns the best single-run kill count kept by addResults, or 0 when the arena has no
		// result.
		ArenaResult arena = account.getArenaResult(null, arena_id);
		if (arena!=null) return arena.score;
		return 0;
	}
	
	public static uint GetCompleteArenaCount() {
		if ( account == null ) account = new ACCOUNT();
		return account.getCompleteArenaCount();
	}
	
	public static void AddWeapongCount( string weapong_id, int count ) {
		if ( account == null ) account = new ACCOUNT();
		account.addWeapongCount( weapong_id, count );
	}
	
	public static uint GetWeapongCount (string weapong_id ) {
		if ( account == null ) account = new ACCOUNT();
		return account.getWeapongCount(weapong_id);
	}
	
	public static Weapong[] GetWeapongList() {
		if ( account == null ) account = new ACCOUNT();
		return account.record.weapongs;
	}
	
	public static uint GetEnemyCount() {
		if ( account == null ) account = new ACCOUNT();
		return account.getEnemyCount();
	}
	
	/// <summary>
	/// An event whose id is already queued is merged by adding its val to the existing one;
	/// otherwise it is appended.
	/// </summary>
	public static void AddEvent( AccountEvent accountEvent ) {
		if ( events == null ) {
			events = new AccountEvent[] { accountEvent };
		} else {
			AccountEvent f = GetEvent( accountEvent.id );
			if ( f!=null ) f.val += accountEvent.val;
			else {
				AccountEvent[] l = new AccountEvent[ events.Length + 1 ];
				events.CopyTo( l, 0 );
				l[l.Length-1] = accountEvent;
				events = l;
			}
		}
	}
	
	public static bool HasEvents() {
		if ( events == null || events.Length < 1 ) return false;
		return true;
	}
	
	public static AccountEvent GetEvent( string eventId ) {
		if ( events == null ) return null;
		foreach ( AccountEvent e in events ) {
			if ( e.id == eventId ) return e;
		}
		return null;
	}
	
	/// <summary>
	/// Removes every event with this id; an empty queue becomes null, so HasEvents then returns
	/// false.
	/// </summary>
	public static void RemoveEvent( string eventId ) {
		if ( events != null) {
			ArrayList list = new ArrayList();
			for ( int i=0; i<events.Length; i++) {
				if ( events[ i ].id != eventId ) list.Add( events[ i ] );
			}
			if ( list.Count < 1 ) events = null;
			else {
				events = new AccountEvent[ list.Count ];
				for( int i=0; i<list.Count; i++ )  events[i] = (AccountEvent)list[i];
			}
		}
	}
	
	public static void Save() {
		if ( account == null ) account = new ACCOUNT();
		account.save();
	}
	
	public static void Reset() {
		// Changes that save has not written yet are dropped with the instance; the static event
		// queue is not touched.
		if ( account != null ) { account = null; }
	}
}

/// <summary>
/// Chooses and loads death sound clips from Resources/sounds by fighter id, through one lazily
/// created shared instance.
/// </summary>
[Serializable]
public class AUDIO {
	private static AUDIO record = null;
	public AUDIO() {
	}
	
	/// <summary>
	/// Pads single digits to two places: 7 gives "07", 12 gives "12".
	/// </summary>
	private string getStrNum( int n ) {
		if (n < 10) return "0" + n;
		return n+"";
	}
	
	private AudioClip[] getClips( string clipSetName, int n1, int n2 ) {
		// The range is inclusive: n1 1 and n2 3 give three clips, name01 to name03; a missing
		// asset leaves a null entry.
		AudioClip[] res = new AudioClip[n2 - n1 + 1];
		for (int i=0; i<res.Length; i++) {
			string strnum = "" + (n1+i);
			if (n1+i<10) strnum = "0" + strnum;
			res[i] = Resources.Load( "sounds/" + clipSetName + strnum ) as AudioClip;
		}
		return res;
	}
	
	private AudioClip[] getClips( string[] names ) {
		AudioClip[] res = new AudioClip[names.Length];
		for (int i=0; i<res.Length; i++) {
			res[i] = Resources.Load( "sounds/" + names[i] ) as AudioClip;
		}
		return res;
	}
	
	private string[] getClipNames( string clipSetName, int n1, int n2 ) {
		// Inclusive range with two-digit padding: ("phoenix", 1, 2) gives phoenix01 and phoenix02.
		string[] res = new string[n2 - n1 + 1];
		for (int i=0; i<res.Length; i++) {
			string strnum = "" + (n1+i);
			if (n1+i<10) strnum = "0" + strnum;
			res[i] = ( clipSetName + strnum );
		}
		return res;
	}
	
	private AudioClip[] getDieClips( string fighter_id ) {
		return getClips( getDieClipNames( fighter_id ) );
	}
	
	private string[] getDieClipNames( string fighter_id ) {
		// A null or unlisted id reaches the default case and gets the generic splat01 to splat22
		// set.
		if (fighter_id == "ZOMBIE_MISSILE") return new string[] { "explosion_small2" };
		switch (fighter_id) {
			case "ZOMBIE_ALPENIST" : return getClipNames( "humanoid", 1, 46 );
			case "ZOMBIE_ANOREXY" : return getClipNames( "death", 1, 14 );
			case "ZOMBIE_HALF" : return getClipNames( "death", 1, 14 );
			case "ZOMBIE_BIRD1" : return getClipNames( "phoenix", 1, 2 );
			case "ZOMBIE_BIRD2" : return getClipNames( "phoenix", 1, 2 );
			case "ZOMBIE_BRIDE" : return getClipNames( "female_death", 1, 9 );
			case "ZOMBIE_BRIDESUPPORT" : return getClipNames( "female_death", 1, 9 );
			case "ZOMBIE_BRIDE_BLACK" : return getClipNames( "female_death", 1, 9 );
			case "ZOMBIE_DOGGY" : return getClipNames( "dog", 1, 2 );
			case "ZOMBIE_FATMAN" : return getClipNames( "humanoid", 1, 46 );
			case "ZOMBIE_FATMAN2" : return getClipNames( "humanoid", 1, 46 );
			case "ZOMBIE_GIRL" : return getClipNames( "girl", 1, 4 );
			case "ZOMBIE_KTULHU" : return getClipNames( "cthulthu", 1, 7 );
			case "ZOMBIE_MAN" : return getClipNames( "humanoid", 1, 46 );
			case "ZOMBIE_MAN2" : return getClipNames( "humanoid", 1, 46 );
			case "ZOMBIE_PHOENIX" : return getClipNames( "phoenix", 1, 2 );
			case "ZOMBIE_POLICE1" : return getClipNames( "humanoid", 1, 46 );
			case "ZOMBIE_POLICE2" : return getClipNames( "humanoid", 1, 46 );
			case "ZOMBIE_SOLDIER1" : return getClipNames( "death", 1, 28 );
			case "ZOMBIE_SOLDIER2" : return getClipNames( "humanoid", 1, 46 );

			default : return getClipNames( "splat", 1, 22 );
		}
	}
		
	private string getDieSoundName( string id ) {
		if ( id == "ZOMBIE_MISSILE" ) return "explosion_small2";
		// Starts from the generic splat set and swaps in the fighter's own set half the time, then
		// picks one name uniformly; for an unlisted id both sets are splat.
		String[] clipNames = getDieClipNames(null);
		if ( UnityEngine.Random.Range( 0f, 1f ) < 0.5f ) {
			clipNames = getDieClipNames( id );
		}
		int n = UnityEngine.Random.Range(0, clipNames.Length);
		return clipNames[n];
	}
	
	public AudioClip getDie( string id ) {
		String clipName = getDieSoundName( id );
		Debug.Log("====>>> audio clip: id=" + id + " clip=" + clipName );
		// Returns null when no clip exists at that path.
		return Resources.Load( "sounds/" + clipName ) as AudioClip;
	}
	
	public static AudioClip GetDie( string fighter_id ) {
		if ( record == null ) record = new AUDIO();
		return record.getDie( fighter_id );
	}
	
	public static string GetDieSoundName( string fighter_id ) {
		if ( record == null ) record = new AUDIO();
		return record.getDieSoundName( fighter_id );
	}
	
	public static AudioClip[] GetDieClips( string[] ids ) {
		Debug.Log("=============>>>> GetDieClips");
		if ( record == null ) record = new AUDIO();
		ArrayList uniqueClips = new ArrayList();
		// Index -1 first loads the generic set that getDieSoundName can fall back to, then each
		// id's own set.
		for ( int i = -1; i < ids.Length; i++ ) {
			AudioClip[] clips = null;
			if ( i < 0 ) clips = record.getDieClips(null);
			else clips = record.getDieClips( ids[i] );
			foreach ( AudioClip clip in clips ) {
				if ( clip != null ) {
					bool find = false;
					// Clips are deduplicated by name with a linear scan, and nulls are skipped, so
					// each loadable clip appears once.
					if (uniqueClips.Count > 0) for (int j=0; j<uniqueClips.Count && !find; j++) {
						AudioClip p = (AudioClip)uniqueClips[j];
						if (p.name == clip.name) find = true;
					}
					if (!find) uniqueClips.Add( clip );
				}
			}
		}
		AudioClip[] res = new AudioClip[uniqueClips.Count];
		for (int i=0; i<uniqueClips.Count; i++) res[i] = (AudioClip)uniqueClips[i];
		
		return res;
	}
}
