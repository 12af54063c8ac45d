/*
 * An obstacle or weapon that works in one of two modes. A spawner record places item_count copies
 * of a sub-record in a ring and then marks itself for removal. Otherwise the record loads a visual
 * prefab and registers with the game. InRange and CalcStats let the game test positions and change
 * stats. AddStep counts uses toward stepCount. Update flags the object for removal when its steps
 * or lifetime run out, and deletes it once no audio is playing under it.
 */
using System;
using UnityEngine;

public class FighterWeapong : ObjBase
{
	private RecordWeapong record;
	private bool toKill;
	private uint steps;
	private float startTime;

	public void Init(RecordWeapong recordObstacle, GAME game)
	{
		this.record = recordObstacle;

		if (this.record.item_id != null && this.record.item_count > 0)
		{
			RecordWeapong subRecord = WEAPONGS.GetRecordWeapong(this.record.item_id);

			for (int i = 0; i < this.record.item_count; i++)
			{
				float radius = UnityEngine.Random.Range(this.record.radiusMin, this.record.radiusMax);
				// The children are spaced evenly round the circle. With item_count 4 the angles
				// are 0, π/2, π and 3π/2, each at a random radius between radiusMin and radiusMax.
				float angle = i * 2 * Mathf.PI / this.record.item_count;

				GameObject goObs = new GameObject(subRecord.id + "-" + (i + 1).ToString());
				// Each child is parented to this object's parent, so it survives when this spawner
				// deletes itself.
				goObs.transform.parent = this.transform.parent;
				goObs.transform.position = this.transform.position + new Vector3(radius * Mathf.Cos(angle), radius * Mathf.Sin(angle), 0);

				FighterWeapong obstacle = goObs.AddComponent<FighterWeapong>();
				obstacle.Init(subRecord, game);
			}

			this.toKill = true;
		}
		else
		{
			GameObject goObs = Instantiate(Resources.Load("Obstacles/" + this.record.visual.ToUpper()), this.transform.position, this.transform.rotation) as GameObject;
			goObs.transform.parent = this.transform;

			game.AddObstacle(this);
		}
	}

	public bool InRange(Vector3 pos)
	{
		// A spent object reports false at once. A stepCount of 0 means uses are unlimited.
		if ((this.record.stepCount > 0 && this.steps >= this.record.stepCount) || this.toKill)
		{
			return false;
		}

		// The distance is measured in the x-y plane only, so differences in z are ignored.
		float dist = ((Vector2)(this.transform.position - pos)).magnitude;

		// Both ring bounds are inclusive. With min 1 and max 3, a distance of 2 is in range and
		// 0.5 is not.
		if (dist <= this.record.radiusMax && dist >= this.record.radiusMin)
		{
			return true;
		}

		return false;
	}
	public RecordStats getStats()
	{
		return this.record.stats;
	}

	/// <summary>
	/// The ratio is applied to the incoming stats first, and then the flat record stats are added.
	/// This way the flat bonus is not scaled. A removed object returns its input unchanged.
	/// </summary>
	public RecordStats CalcStats(RecordStats stats)
	{
		RecordStats res = stats;

		if (this.toKill)
		{
			return res;
		}

		if (this.record.statsRatio != null)
		{
			res = stats.Add(this.record.statsRatio.Mult(stats));
		}

		if (this.record.stats != null)
		{
			res = this.record.stats.Add(res);
		}

		return res;
	}

	public void AddStep()
	{
		this.steps++;
	}

	public bool UseBase()
	{
		return this.record.useBase;
	}

	private void Start()
	{
		this.startTime = Time.time;
	}

	private void Update()
	{
		if (!this.toKill)
		{
			if (this.record.stepCount > 0 && this.steps >= this.record.stepCount)
			{
				this.toKill = true;
			}

			// A lifetime of 0 or less means the object does not expire by time.
			if (this.record.lifetime > 0 && Time.time - this.startTime > this.record.lifetime)
			{
				this.toKill = true;
			}
		}

		// Deletion waits until audio on this object and its descendants has stopped, so sounds are
		// not cut off.
		if (this.toKill && !this.isAudioPlay())
		{
			this.Delete();
		}
	}

	private bool isAudioPlay()
	{
		return this.isAudioPlay(this.gameObject);
	}
	/// <summary>
	/// Recursively checks this object and all its descendants for a playing audio source.
	/// </summary>
	private bool isAudioPlay(GameObject obj)
	{
		if (obj.audio != null && obj.audio.isPlaying)
		{
			return true;
		}

		bool play = false;

		if (obj.transform.childCount > 0)
		{
			for (int i = 0; i < obj.transform.childCount; i++)
			{
				if (this.isAudioPlay(obj.transform.GetChild(i).gameObject))
				{
					play = true;
				}
			}
		}

		return play;
	}
}
