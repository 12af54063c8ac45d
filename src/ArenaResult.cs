using System;

/// <summary>
/// The player's result in one arena, kept in the account save.
/// </summary>
[Serializable]
public class ArenaResult
{
	public string arena_id;
	public uint stars;
	public float time;
	public uint score;
	public uint enemy_count;
}
