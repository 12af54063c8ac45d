using System;

/// <summary>
/// A shop lot: id is the weapon it sells. It opens once the player has stars in require_arena
/// and has reached require_level.
/// </summary>
[Serializable]
public class LotItem
{
	public string id;
	public Money cost;
	public string require_arena;
	public uint require_level;
}
