using System;

/// <summary>
/// A home the enemies attack: radius is how close they get before they hit it, obstacle_ids are
/// weapons placed round it at the arena start.
/// </summary>
[Serializable]
public class RecordTower
{
	public string id;
	public RecordStats stats;
	public float radius;
	public string[] obstacle_ids;
}
