using System;

/// <summary>
/// The saved profile: coins, arena results and owned weapons.
/// </summary>
[Serializable]
public class RecordAccount
{
	public Money money;
	public ArenaResult[] arena_results;
	public Weapong[] weapongs;
}
