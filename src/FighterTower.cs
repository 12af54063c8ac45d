/*
 * A tower that holds its own stats, shows a health bar, and spawns obstacle weapons around itself.
 * Init must run first, because it sets the stats, then builds the state display that reads them,
 * then the obstacles. addDamage and addHealthMax change health and refresh the display. Update
 * sends "ENEMY_HOME" once when health reaches zero.
 */
using UnityEngine;

public class FighterTower : ObjBase
{
	public string id;

	public RecordStats stats;

	public float radius;

	private FighterState towerState;
	private bool finish;

	public void Init(RecordTower recordTower, GAME game)
	{
		this.id = recordTower.id;

		this.stats = recordTower.stats.getCopy();
		// The tower always starts at full health.
		this.stats.health = this.stats.healthMax;

		this.radius = recordTower.radius;

		this.initTowerState();

		this.initObstacles(recordTower.obstacle_ids, game);

		Debug.Log("--->>> FighterTower Init: " + this.id);

		// Draws 36 red debug rays, 10 degrees apart, each radius long and visible for 5 seconds,
		// to show the tower's radius.
		for (int i = 0; i < 360; i += 10)
		{
			Vector3 pos = new Vector3(this.radius * Mathf.Cos(Mathf.PI * i / 180.0f), this.radius * Mathf.Sin(Mathf.PI * i / 180.0f), 0);

			Debug.DrawLine(this.transform.position, this.transform.position + pos, Color.red, 5.0f);
		}
	}

	private void initTowerState()
	{
		GameObject goTowerState = Instantiate(Resources.Load("FIGHTER-STATE"), this.transform.position, this.transform.rotation) as GameObject;

		if (this.transform != null)
		{
			goTowerState.transform.parent = this.transform;
		}

		// AddComponent runs the new FighterState's Awake on an active object, so its child lookups
		// are done before setHealth here.
		this.towerState = goTowerState.AddComponent<FighterState>();
		this.towerState.setHealth(this.stats.health, this.stats.healthMax);
	}

	private void initObstacles(string[] ids, GAME game)
	{
		if (ids == null)
		{
			return;
		}

		foreach (string id in ids)
		{
			RecordWeapong recordObstacle = WEAPONGS.GetRecordWeapong(id);

			GameObject goObs = new GameObject(recordObstacle.id);
			// Vector3.forward puts each obstacle one unit further along z than the tower.
			goObs.transform.position = this.transform.position + Vector3.forward;
			goObs.transform.parent = this.transform;

			FighterWeapong obstacle = goObs.AddComponent<FighterWeapong>();
			obstacle.Init(recordObstacle, game);
		}
	}

	private void Start()
	{
		if (this.towerState != null)
		{
			this.towerState.transform.parent = this.transform;
		}
	}

	private void Update()
	{
		// finish makes sure the message goes out only once. SendMessage reaches every component on
		// this GameObject.
		if (!this.finish && this.getHealth() <= 0)
		{
			this.SendMessage("ENEMY_HOME");
			this.finish = true;
		}
	}

	public float getHealth()
	{
		return this.stats.health;
	}

	public void addHealthMax(float points)
	{
		this.stats.health += points;
		this.stats.healthMax += points;

		this.towerState.setHealth(this.stats.health, this.stats.healthMax);
	}

	/// <summary>
	/// Defence is a percentage, capped at 100, that cuts damage. With defence 25 and force 40 the
	/// tower loses 30. At 100 or more it loses nothing, and health never drops below 0.
	/// </summary>
	public void addDamage(float force)
	{
		// Resists
		float defSlow = Mathf.Min(1, this.stats.defence / 100.0f);

		this.stats.health = Mathf.Max(0, this.stats.health - force * (1 - defSlow));

		this.towerState.setHealth(this.stats.health, this.stats.healthMax);
	}
}
