using System;

/// <summary>
/// A weapon the player drops on the arena or a tower sets round itself. It works on enemies
/// between radiusMin and radiusMax: statsRatio scales their stats, stats are added on top, and
/// with useBase the change stays after they leave. It is used up after stepCount enemies (0: no
/// limit) or after lifetime seconds (0: no limit). A record with item_id and item_count only
/// spreads that many item_id weapons round itself.
/// </summary>
[Serializable]
public class RecordWeapong
{
	public string id;
	public string visual;

	public string item_id;
	public uint item_count;

	public float radiusMin;
	public float radiusMax;

	public RecordStats stats;
	public RecordStats statsRatio;
	public bool useBase;
	public uint stepCount;
	public float lifetime;

	public string getName(){
		return RecordLocalization.getStringLoc(id).getString();
	}
	public string getDescription(){
		return RecordLocalization.getStringLoc(id + ":about").getString();
	}
}
