using System;

/// <summary>
/// Fighter, tower and weapon stats. Add and Mult work stat by stat and return a new record, so
/// the records they combine stay unchanged.
/// </summary>
[Serializable]
public class RecordStats
{
	public float force;
	public float velocity;
	public float healthMax;
	public float health;
	public float breaks;
	public float mass;
	public float defence;

	public RecordStats getCopy()
	{
		return new RecordStats{
			force=force,
			velocity=velocity,
			healthMax=healthMax,
			health=health,
			breaks=breaks,
			mass=mass,
			defence=defence
		};
	}

	public RecordStats Add(RecordStats s)
	{
		return new RecordStats{
			force=force+s.force,
			velocity=velocity+s.velocity,
			healthMax=healthMax+s.healthMax,
			health=health+s.health,
			breaks=breaks+s.breaks,
			mass=mass+s.mass,
			defence=defence+s.defence
		};
	}

	public RecordStats Mult(RecordStats s)
	{
		return new RecordStats{
			force=force*s.force,
			velocity=velocity*s.velocity,
			healthMax=healthMax*s.healthMax,
			health=health*s.health,
			breaks=breaks*s.breaks,
			mass=mass*s.mass,
			defence=defence*s.defence
		};
	}
}
