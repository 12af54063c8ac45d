/*
 * Drives one enemy unit. Init must run before Start, because Start reads the fighter record Init
 * stores. Each frame Update_This deletes a unit marked toKill, stops while paused, and culls units
 * far off screen. After the prepare delay it recomputes stats from obstacles in range, fires ammo,
 * then either moves along dir or damages the home tower. Touches and damage lower health. Kill
 * plays the explosion, spawns pieces and sets toKill, so the unit is deleted on the next frame.
 */
using UnityEngine;
using System.Collections;

public class FighterEnemy : TouchObject
{
	#region CONST
	/// <summary>
	/// Cached touch radius shared by all enemies; -1 means RADIUS has not computed it yet.
	/// </summary>
	private static float RANGE = -1;
	#endregion
	
	#region VAR
	private Vector3 dir = Vector3.zero;
	private ROOT rootHandle;
	
	private RecordFighter recordFighter;
	private RecordStats statsBase;

	private GAME game;
	
	private FighterTower home;
	private bool toKill  = false;
	
	private float startTime = -1;
	
	/// <summary>
	/// Instance ids of obstacles already credited with AddStep, so each obstacle counts this enemy
	/// once.
	/// </summary>
	private ArrayList steped_ids = new ArrayList();
	/// <summary>
	/// Static, so the explosion sound limit in Kill applies across all enemies together.
	/// </summary>
	private static float lastAudioTime = 0f;
	private float lastShoutTime;
	#endregion
	
	#region GET/SET
	public void Init(GAME game, RecordFighter recordFighter, Vector3 dir)
	{
		this.game = game;
		this.recordFighter= recordFighter.getCopy();
		
		// Health starts full, and statsBase keeps this snapshot as the stats CheckObstacles
		// restores each frame.
		this.recordFighter.stats.health = this.recordFighter.stats.healthMax;
		this.statsBase = this.recordFighter.stats.getCopy();
		
		dir.z = 0;
		// Random scaling gives each unit a speed within ±20% of its stats velocity.
		this.dir = dir.normalized* Random.Range(0.8f, 1.2f);
		
	}
	#endregion
	
	#region METHODS
	private static float RADIUS()
	{
		if(RANGE > 0)
			return RANGE;
		
		
		// Scales 30 pixels by dpi relative to 132, e.g. dpi 264 gives 60 pixels, then converts to
		// world units clamped to 50..120.
		float r_pix = 30*Screen.dpi/132;
		
		float r = TouchObject.screenToWorldX(r_pix);
		r = Mathf.Max(50,r);
		r = Mathf.Min(120,r);
		
		Debug.Log(">>>>>>>>>>>>>>>>>>>>> FighterEnemy.RADIUS: Screen.dpi=" + Screen.dpi + " r_pix=" + r_pix + " radius=" + r);
		RANGE = r;
		return r;
	}
	
	private void Flip()
	{	
		Vector3 s = transform.localScale;
		// Negating z scale marks the unit as flipped; PointWeapong checks this sign to mirror its
		// angle.
		s = new Vector3(s.x, s.y, -s.z);
		transform.RotateAround(Vector3.up, 3.1415926f);
		gameObject.transform.localScale = s;
	}
	#endregion
	
	#region INHERIT
	void Start()
	{
		rootHandle = ObjBase.ROOT.GetComponent<ROOT>();
		if(collider!=null)
			collider.enabled = false;
		
		home = GameObject.FindWithTag("HOME").GetComponent<FighterTower>();
		
		startTime = lastShoutTime = Time.time;
		
		if(this.recordFighter.prepare_time > 0)
		{
			gameObject.SetActive(true); //enable prepare time
			transform.position = getRandomPlace(home.transform.position);

			AnimationState anim = animation["PREPARE"];
			// Stretches the clip to last exactly prepare_time, e.g. a 2 s clip over 4 s plays at
			// 0.5.
			anim.speed = anim.length/this.recordFighter.prepare_time;
			animation.Play("PREPARE");
		}
		else if(animation != null) {
            animation.Play("RUN");
		}
		
		// Units starting right of the origin are flipped.
		if(transform.position.x > 0)
		{
			Flip();
		}
		

		PointWeapong(this.dir);
		

	}
	
	private Vector3 getRandomPlace(Vector3 target)
	{
		Vector2 d = target - transform.position;
		float r = d.magnitude;
		// Picks a random distance below 3/4 of the gap, e.g. 400 units away gives 0..300 toward
		// the target.
		float s =  Random.Range(0, r*3/4);
		return transform.position + (Vector3) d.normalized*s;
	}
	
	private void PointWeapong(Vector3 dir)
	{
		GameObject weapong = this.findWithNameDeep("weapong");
		if(weapong!=null)
		{
			Vector3 position = transform.position;
			Vector3 target = transform.position + dir;
			float a= Mathf.Atan2(target.y - position.y, target.x - position.x);
			if(transform.localScale.z <0) 
			{
				// Mirrors the angle for a flipped unit.
				a = Mathf.PI - a;
			}
			
			weapong.transform.localRotation = Quaternion.AngleAxis(a*180/Mathf.PI , new Vector3(0,0,1));
		}
	}
	
	private void GeneratePieces()
	{
		if(recordFighter.piece_id != null)
		if(recordFighter.piece_count > 0)
		{
			for(int k =0; k< recordFighter.piece_count; k++)
			{
			 	float R = 100f;
				// Each piece spawns 100 units away at a random angle.
				float ALPHA =  Random.Range(-Mathf.PI, Mathf.PI);
				Vector3 d = new Vector3(R*Mathf.Cos(ALPHA), R*Mathf.Sin(ALPHA), 0);
				
				game.GenerateEnemy(recordFighter.piece_id, transform.position + d);

			}	
		}
	}
	
	private void CheckShoutAmmo()
	{
		if(recordFighter.ammo_id == null)
			return;
		
		if(recordFighter.ammo_dt <= 0)
			return;
		
		// lastShoutTime starts at Start, so the first shot comes ammo_dt seconds in.
		if(Time.time - lastShoutTime >= recordFighter.ammo_dt)
		{
			game.GenerateEnemy(recordFighter.ammo_id, transform.position);
			lastShoutTime = Time.time;
			Debug.Log( "----- shout ----- name: " + name );
		}
	}
	
	protected override void Update_This(){
		// Deleting a frame after Kill lets Kill finish its effects first.
		if(toKill)
		{
			Debug.Log("--delete " +name );
			Delete();
			return;
		}
		
		
		if(GAME.pauseCount > 0)
			return;
	
		// Culls units farther than twice the world-space length of the screen's top-right corner.
		if(((Vector2) transform.position).magnitude  > 2f*Camera.mainCamera.ScreenToWorldPoint( new Vector2(Screen.width, Screen.height)).magnitude)
		{
			Debug.Log("--- EnemyGo is too far! name="+ name);
			toKill=true;
			return;
		}
		
		if(startTime >= 0)
		if(Time.time - startTime > recordFighter.prepare_time) //delayed start
		{	
			if(animation!=null)
				if(animation.clip.name != "RUN")
					animation.Play("RUN");
			
			CheckObstacles();
			CheckShoutAmmo();
			
			if(CheckHomeGripp())
			{
				// Ongoing attackers deal force per second; die_on_hit units deal full force once
				// and die without pieces.
				if(!recordFighter.die_on_hit)
				{
					home.addDamage(recordFighter.stats.force*Time.deltaTime);
				}
				else
				{
					Kill(false);
					home.addDamage(recordFighter.stats.force);
				}
			}
			else
			{	transform.position +=  dir*GetSpeed()*Time.deltaTime; }
		}
		
		// Kill sets toKill, so a unit already killed by die_on_hit is not killed again here.
		if(GetHealth() <= 0 && !toKill)
			Kill(true);
	}
	
	private bool InStepedIds(int id)
	{
		for(int k =0; k< steped_ids.Count; k++)
		{
			if((int)steped_ids[k] == id)
				return true; 
		}
		
		return false;
	}
	
	private void CheckObstacles()
	{
		// Stats reset to the base each frame, so obstacle effects last only while in range unless
		// UseBase also changes the base.
		recordFighter.stats =  statsBase;
		FighterWeapong[] obstacles = game.GetObstacles();
		if(obstacles != null)
		foreach(FighterWeapong o in obstacles)
		{
			if(o.InRange(transform.position))
			{
				recordFighter.stats = o.CalcStats(recordFighter.stats);
				if(o.UseBase())
				{
					statsBase = o.CalcStats(statsBase);
				}
				
				//check steps
				if(!InStepedIds(o.gameObject.GetInstanceID()) )
				{
					o.AddStep();
					steped_ids.Add(o.gameObject.GetInstanceID());					
				}
				
			}
		}
	}
	
	private bool CheckHomeGripp()
	{
		if(((Vector2)home.transform.position - (Vector2)transform.position).magnitude <= home.radius &&
		   !toKill)
			return true;
		return false;
	}
	
	private void Kill(bool generatePiece)
	{
		if(!toKill)
		{
			
			// Sound plays when FPS is above 25, or else at most once per 0.33 s.
			float FPS = rootHandle.getFPS();
			
			GameObject explosion = this.findWithNameDeep("die");
			
			if(explosion == null)
			{
				string name = "EXPLOSION";
				// Integer Random.Range excludes its max, so this loads EXPLOSION1 or EXPLOSION2.
				name+= Random.Range(1,3);
				explosion = Instantiate(Resources.Load(name), transform.position, transform.rotation) as GameObject;	
			}
			explosion.SetActive(true);
			explosion.transform.parent = this.transform.parent;
			
			ObjectExplosion tap_ex = explosion.GetComponent<ObjectExplosion>();
			if(tap_ex != null)
			{
				tap_ex.activateOnTap();
			}
			else if(explosion.animation !=null)
				explosion.animation.Play();
			
			
			if(!mute)
			{
				if(FPS > 25 || Time.time - lastAudioTime > 0.33f)
				{
					Debug.Log( "--- play audio ----" );
					ObjBase o = explosion.GetComponent<ObjBase>();
					if(o != null)
					{
						o.playAudio();
					}
					else
					{
						o = explosion.AddComponent<ObjBase>();
						o.playAudio();
					}
						
					
					lastAudioTime = Time.time;
				}
			}
			
			if(generatePiece)
				GeneratePieces();
			
			// The tap message is sent only when the collider is missing or disabled.
			if(collider == null || !collider.enabled)
				this.SendMessage(onTapMessage);
			
			toKill = true;
		}
	}
		
	private void AddHealth(float dh)
	{
		recordFighter.stats.health += dh;	
	}
	
	public float GetHealth()
	{
		return recordFighter.stats.health;
	}
	
	public float GetSpeed()
	{
		return recordFighter.stats.velocity;
	}
	
	protected override void onGlobalTouchAction(){
		Vector2[] points = TouchObject.getTouchPointList();
		
		foreach(Vector2 p in points)
		{
			// Each touch point within the radius removes 100 health, so several points can hit in
			// one call until the unit is killed.
			if((p - (Vector2)transform.position).magnitude <= RADIUS())
			if(!toKill)
			{
				AddHealth(-100);
				if(GetHealth () <= 0)
					Kill(true);
			}
		}
		
		
	}
	#endregion
}
