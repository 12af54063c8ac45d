using System;

/// <summary>
/// One arena of a map: awards and time_per_star hold one entry per star, frequency 0 lets GAME
/// use MAPS.CalcFrequency.
/// </summary>
[Serializable]
public class RecordArena
{
	public string id;
	public string visual;
	public RecordAward[] awards;
	public uint[] time_per_star;
	public string tower_id;
	public string[] enemy_ids;
	public float frequency;

	/// <summary>
	/// stars is 1..awards.Length; anything else gives null.
	/// </summary>
	public RecordAward getAward(uint stars)
	{
		if(awards!=null && stars>0 && stars-1 < awards.Length)
			return awards[stars-1];
		return null;
	}
}
