using System;

/// <summary>
/// What one star of an arena pays: coins and, for award arenas, a number of weapon items.
/// </summary>
[Serializable]
public class RecordAward
{
	public Money money;
	public string item_id;
	public uint item_count;
}
