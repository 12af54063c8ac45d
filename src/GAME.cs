/*
 * Runs one timed arena round: enemies spawn at screen edges at a rate that grows with elapsed time
 * and fly toward a home tower, and the player earns up to three stars by surviving past each entry
 * of the arena's time_per_star thresholds. Awake resolves the arena and the tutorial flags. Start
 * builds the tower, the prototype fighters and the HUD references, and Update_This then drives
 * timing, spawning, popups and the end of the round on each frame. CatchMessage receives messages
 * that start the round, count kills, flag an enemy reaching home or select a weapon, and touches
 * then place that weapon. At the end the award and result are written to ACCOUNT, analytics are
 * sent and the results menu is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class GAME : TouchObject
{

  /// <summary>
  /// Static so it outlives any one GAME instance; Awake falls back to the arena at index 0 while it
  /// is null.
  /// </summary>
  public static String arenaID = null;

  /// <summary>
  /// Lowest FPS reported by ROOT so far, kept across instances; a negative value means not yet
  /// sampled (see getFPS).
  /// </summary>
  static float gameFPS = -1.0f;

  /// <summary>
  /// Pause nesting counter; Update_This freezes the round clock while it is above zero, and
  /// StartGame resets it.
  /// </summary>
  public static int pauseCount = 0;

  public enum TutorState
  {
    UNDEFINED = 0,
    REQUIRED,
    NONE
  }
  /// <summary>
  /// Both tutorial flags are static, so initLastCounts decides them once per run and they stay NONE
  /// once a tutorial has been shown.
  /// </summary>
  static TutorState tutorObstacle = TutorState.UNDEFINED;
  static TutorState tutorWeapon = TutorState.UNDEFINED;

  public const String ENEMY_KILL = "ENEMY_KILL";
  public const String ENEMY_HOME = "ENEMY_HOME";
  public const String SET_WEAPONG = "SET_WEAPONG";

  AudioClip[] deathAudioClips = null;
  GameObject[] protoFighters = null;
  RecordArena recordArena;

  /// <summary>
  /// Time.time when the round started, negative until START-GAME arrives; it is shifted forward
  /// while paused so elapsed time leaves pauses out.
  /// </summary>
  float startTime = -1.0f;
  float lastGenTime = 0;
  /// <summary>
  /// Next whole second at which the countdown text is refreshed.
  /// </summary>
  float nextOutTime = 0.0f;
  /// <summary>
  /// Remaining-time mark at which the next score popup fires; negative means none is scheduled.
  /// </summary>
  float nextPopupTime = -1.0f;
  /// <summary>
  /// Enemy objects spawned this round; destroyed entries stay in the list until GetEnemiesCount
  /// compacts it.
  /// </summary>
  ArrayList enemies = new ArrayList();
  uint enemyKillCount = 0;
  ObjectText[] txtKillCounts = null;
  ObjectText[] txtTimeCounts = null;
  /// <summary>
  /// Weapon id chosen through a SET_WEAPONG message; null means touches place nothing.
  /// </summary>
  String currentWeapongId = null;

  SpriteTextureMap2D[] sprStars = null;

  FighterWeapong[] obstacles = null;

  GameObject home = null;
  GameObject[] gameArea = null;
  
  ROOT rootHandle = null;

  GameObject chopper = null;

  Vector3 lastTouchPos = Vector3.zero;


	void Awake ()
  {
    if (arenaID == null)
    {
      arenaID = MAPS.GetRecordArena(0).id;
    }
    // Runs in Awake so the flags are set before Start calls CheckTutorial.
    initLastCounts();
    InitPopupStars();
    Debug.Log("----- GAME AWAKE");
	}

  /// <summary>
  /// Marks each tutorial NONE when the player already has stars on the arena that its shop item
  /// requires and has reached the item's level, otherwise REQUIRED; a flag already decided is left
  /// alone.
  /// </summary>
  private void initLastCounts()
  {
    LotItem lotItem = SHOP.GetLotItem("SWAMP");
    if (tutorObstacle == TutorState.UNDEFINED)
    {
      if ((ACCOUNT.GetStars (lotItem.require_arena) > 0) && (ACCOUNT.GetLevel () >= lotItem.require_level))
      {
        tutorObstacle = TutorState.NONE;
      }
      else
      {
        tutorObstacle = TutorState.REQUIRED;
      }
    }
    lotItem = SHOP.GetLotItem("GRENADE");
    if (tutorWeapon == TutorState.UNDEFINED)
    {
      if ((ACCOUNT.GetStars (lotItem.require_arena) > 0) && (ACCOUNT.GetLevel () >= lotItem.require_level))
      {
        tutorWeapon = TutorState.NONE;
      }
      else
      {
        tutorWeapon = TutorState.REQUIRED;
      }
    }
  }

  /// <summary>
  /// Writes the same string to every text in the array and redraws it; a null array does nothing.
  /// </summary>
  private void SetTexts(ObjectText[] txts, String str)
  {
    if (txts != null)
    {
      foreach (ObjectText objText in txts)
      {
        objText.setTextAll (str);
        objText.redraw ();
      }
    }
  }

  /// <summary>
  /// The clock starts here, on the START-GAME message, and not in Start; pauseCount is cleared so a
  /// leftover pause cannot freeze the new round.
  /// </summary>
  private void StartGame()
  {
    startTime = Time.time;
    GAME.pauseCount = 0;
  }

	void Start ()
  {
    Debug.Log("----- GAME START...");

    // rootHandle must be set before initProtoFighters, because createEnemy calls getFPS, which
    // reads it.
    rootHandle = ObjBase.ROOT.GetComponent<ROOT>();

    // Every later step reads recordArena, so it is loaded first.
    recordArena = MAPS.GetRecordArena(GAME.arenaID);
    initHome();
    deathAudioClips = AUDIO.GetDieClips(recordArena.enemy_ids);
    initProtoFighters();

    gameArea = GameObject.FindGameObjectsWithTag("GAME-AREA");

    GameObject[] txtObjects = GameObject.FindGameObjectsWithTag ("KILL-COUNT");
    if (txtObjects != null)
    {
      txtKillCounts = new ObjectText[txtObjects.Length];
      for (int i = 0; i < txtObjects.Length; ++i)
      {
        txtKillCounts[i] = txtObjects[i].GetComponent<ObjectText>();
      }
    }
    SetTexts(txtKillCounts, "-");

    txtObjects = GameObject.FindGameObjectsWithTag ("TIME-COUNT");
    if (txtObjects != null)
    {
      txtTimeCounts = new ObjectText[txtObjects.Length];
      for (int i = 0; i < txtObjects.Length; ++i)
      {
        txtTimeCounts[i] = txtObjects[i].GetComponent<ObjectText>();
      }
      Debug.Log("time counts: "+txtObjects.Length);
    }
    SetTexts(txtTimeCounts, "-");

    GameObject sprStarObj = GameObject.FindGameObjectWithTag("STARS-COUNT");
    // Requires a STARS-COUNT object with star1, star2 and star3 descendants; SetStars indexes
    // these three in that order.
    sprStars = new SpriteTextureMap2D[3] { ObjBase.findWithNameDeep(sprStarObj, "star1").GetComponent<SpriteTextureMap2D>(),
                                           ObjBase.findWithNameDeep(sprStarObj, "star2").GetComponent<SpriteTextureMap2D>(),
                                           ObjBase.findWithNameDeep(sprStarObj, "star3").GetComponent<SpriteTextureMap2D>() };
    initOptimization();

    int arenaN = MAPS.GetArenaIndex(recordArena.id);
    // The arena number shown to the player is the index plus one.
    PUBLIC.OutPopupStart(arenaN + 1, recordArena.time_per_star[0], recordArena.time_per_star[1], recordArena.time_per_star[2]);
    CheckTutorial();

    Debug.Log("----- GAME STARTED");
  }

  /// <summary>
  /// Shows each tutorial only while it is still REQUIRED and the player now owns at least one of
  /// that item; the flag then becomes NONE for the rest of the run.
  /// </summary>
  private void CheckTutorial()
  {
    if ((tutorObstacle == TutorState.REQUIRED) && (ACCOUNT.GetWeapongCount("SWAMP") > 0))
    {
      PUBLIC.OutMenu("TUTORIAL-MINES", 5.0f, true);
      tutorObstacle = TutorState.NONE;
    }
    if ((tutorWeapon == TutorState.REQUIRED) && (ACCOUNT.GetWeapongCount("GRENADE") > 0))
    {
      PUBLIC.OutMenu("TUTORIAL-GRENADE", 5.0f, true);
      tutorWeapon = TutorState.NONE;
    }
  }

  /// <summary>
  /// Prototypes are placed 1500 units down and 100 units along Vector3.back from the camera and
  /// serve as templates that GenerateEnemy clones.
  /// </summary>
  private Vector3 getCentralProtoPosition()
  {
    return Camera.mainCamera.transform.position + Vector3.back * 100.0f + Vector3.down*1500.0f;
  }

  /// <summary>
  /// Builds one prototype per arena enemy id, in the same order as enemy_ids.
  /// </summary>
  private void initProtoFighters()
  {
    Vector3 pos = getCentralProtoPosition();
    String[] enemyIds = recordArena.enemy_ids;
    protoFighters = new GameObject[enemyIds.Length];
    for (int i = 0; i < enemyIds.Length; ++i)
    {
      protoFighters[i] = createEnemy(enemyIds[i], pos);
    }
  }

  /// <summary>
  /// Returns the minimum FPS reported since the first call, so one slow sample keeps later choices
  /// on the lighter path. Below 25, initOptimization removes OPTIMIZABLE objects; above 25,
  /// createEnemy loads full fighters; at exactly 25 it does neither.
  /// </summary>
  private float getFPS()
  {
    if (gameFPS < 0)
    {
      gameFPS = rootHandle.getFPS();
    }
    else
    {
      gameFPS = Mathf.Min (gameFPS, rootHandle.getFPS ());
    }
    return gameFPS;
  }

  private void initOptimization()
  {
    if (getFPS() < 25.0f)
    {
      Debug.Log("!!!!---- OPTIMIZATION REQURED!");
      GameObject[] optimObjs = GameObject.FindGameObjectsWithTag("OPTIMIZABLE");
      if (optimObjs != null)
      {
        foreach (GameObject obj in optimObjs)
        {
          ObjBase.Delete(obj);
        }
      }
    }
  }

  /// <summary>
  /// Reuses the scene's HOME-tagged object or creates an empty one, then attaches this arena's
  /// tower; enemies aim at its position and placed weapons take their z from it.
  /// </summary>
  private void initHome()
  {
    home = GameObject.FindGameObjectWithTag("HOME");
    if (home == null)
    {
      home = new GameObject("HOME");
    }

    FighterTower fighterTower = home.AddComponent<FighterTower>();
    fighterTower.Init(TOWERS.GetRecordTower(recordArena.tower_id), this);
  }

  /// <summary>
  /// Places one unit of the selected weapon at pos, one unit past home's z, and takes that unit
  /// from the account. The account is saved and the selection cleared only when the last unit is
  /// used; otherwise Update_This saves the count when the round ends.
  /// </summary>
  private void shoutWeapong(Vector3 pos)
  {
    if (currentWeapongId != null)
    {
      uint weapongCount = ACCOUNT.GetWeapongCount(currentWeapongId);
      if (weapongCount > 0)
      {
        RecordWeapong record = WEAPONGS.GetRecordWeapong(currentWeapongId);
        pos.z = home.transform.position.z + 1.0f;

        GameObject obstacle = new GameObject();
        FighterWeapong fighterObstacle = obstacle.AddComponent<FighterWeapong>();
        fighterObstacle.Init(record, this);
        obstacle.transform.position = pos;
        obstacle.transform.parent = transform;

        --weapongCount;
        ACCOUNT.AddWeapongCount(currentWeapongId, -1);
        if (weapongCount == 0)
        {
          ACCOUNT.Save ();
          currentWeapongId = null;
        }
      }
    }
  }

  /// <summary>
  /// Seconds left until the threshold of the next star; with three stars no threshold is left and 0
  /// is returned. Example: thresholds 60/120/180, one star and gameTime 100 give 20.
  /// </summary>
  private float getRestTime(uint stars, float gameTime)
  {
    switch (stars)
    {
    case 0: 
      return recordArena.time_per_star [0] - gameTime;
    case 1: 
      return recordArena.time_per_star [1] - gameTime;
    case 2: 
      return recordArena.time_per_star [2] - gameTime;
    }
    return 0.0f;
  }
  
  /// <summary>
  /// Spawn rate at elapsed time t along f(t) = f3 + b*t/(1+a*t), with a and b solved so that f is
  /// fmax/5 at t=0, fmax*0.5 at t2 and fmax at t3, then capped at fmax. t2 is half the first
  /// threshold, or a quarter of it when the arena index is below 3, so those arenas ramp up sooner.
  /// Example: fmax 1 with thresholds 60 and 120 on a later arena gives t2 30, t3 120, c 0.375, a
  /// about 0.00667 and b 0.012, so f(30)=0.5 and f(120)=1.0.
  /// </summary>
  private float getFreq(float t, float fmax)
  {
    float t1 = 0.5f, t2 = recordArena.time_per_star[0] / 2.0f, t3 = recordArena.time_per_star[1];
    float f1 = fmax * t1, f2 = fmax, f3 = fmax / 5.0f;

    int arenaN = MAPS.GetArenaIndex(arenaID);
    if (arenaN < 3)
    {
      t2 = recordArena.time_per_star[0] / 4;
      t3 = recordArena.time_per_star[1];
    }

    float c = (f1 - f3) / (f2 - f3);
    float a = (c * t3 - t2) / (t2 * t3 * (1.0f - c));
    float b = (f1 - f3) * (1.0f + a * t2) / t2;
    return Mathf.Min(f2, f3 + b * t / (1.0f + a * t));
  }

  /// <summary>
  /// A positive frequency set on the arena overrides the value MAPS computes from the 1-based arena
  /// number.
  /// </summary>
  private float getFmax(int arenaN)
  {
    if (recordArena.frequency > 0.0f)
    {
      return recordArena.frequency;
    }
    return MAPS.CalcFrequency(arenaN + 1);
  }

  protected override void Update_This ()
  {
    // Elapsed round time; it means nothing while startTime is still negative, and the checks below
    // exclude that case.
    float curTime = Time.time - startTime;
    // The game starts by itself only while not yet started and both lists are null, by sending the
    // "START-GAME" message as the start button does. Otherwise that button's message starts it.
    if ((startTime < 0) && (ACCOUNT.GetWeapongList() == null) && (SHOP.GetLotItems() == null))
    {
      findWithNameDeep("button-start").GetComponent<TouchObject>().activateOnTap();
      ObjBase.Delete(findWithNameDeep("TXT-PREPARE"));
      SendMessage("START-GAME");
    }
    else if (pauseCount <= 0)
    {
      
      // finish stops every step below once the round has ended, so the result is not recorded
      // twice.
      if ((startTime >= 0.0f) && (curTime > 0.0f) && !finish)
      {
        uint stars = CalcStars(curTime);
        CheckPopupTime(curTime);
          
        // The countdown refreshes once per second, and rt is taken at nextOutTime so it shows
        // whole seconds: with a 60 s first threshold, curTime 12.03 and nextOutTime 12, it shows
        // 48 and then waits until 13.
        if (curTime >= nextOutTime)
        {
          float rt = getRestTime(stars, nextOutTime);
          SetTexts(txtTimeCounts, rt.ToString());
          nextOutTime = Mathf.Ceil(curTime);
        }
  
        float fmax = getFmax(MAPS.GetArenaIndex(recordArena.id));
        float frequency = getFreq(curTime, fmax);
        // Seconds between spawns; spawning stops at three stars so the remaining enemies can be
        // cleared.
        float t = 1.0f/frequency;
        if ((Time.time - lastGenTime > t) && !finish && (stars < 3))
        {
          GenerateEnemy();
          lastGenTime = Time.time;
        }
  
        // The round ends when an enemy reaches home, or once three stars are earned and every
        // spawned enemy has been destroyed.
        if ((enemyAtHome && !finish) || ((stars > 2) && (GetEnemiesCount() == 0) && !finish))
        {
          finish = true;
          if (stars > 0)
          {
            // getAward must run before ACCOUNT.AddResults, because it compares against the stars
            // stored from earlier plays.
            RecordAward award = getAward(curTime);
            ArenaResult newResult = new ArenaResult();
            newResult.arena_id = recordArena.id;
            newResult.stars = stars;
            newResult.score = enemyKillCount;
            newResult.time = curTime;
            ACCOUNT.AddWeapongCount(award.item_id, (int)award.item_count);
            ACCOUNT.AddMoney(award.money);
  
            ACCOUNT.AddResults(arenaID, stars, enemyKillCount, curTime);
  
            flurrySendArenaResult(stars, enemyKillCount, award.money.ingame);

            gameResult = newResult;
            gameAward = award;
            TapJoy.CheckEngagements();
          }
          else
          {
            flurrySendArenaResult(0, enemyKillCount, 0);
            gameAward = null;
            gameResult = new ArenaResult();
            gameResult.score = enemyKillCount;
          }
          // Saved on both branches, which also stores the weapon counts spent during the round.
          ACCOUNT.Save();
          flurrySendAccountState();
          OutResults();
        }
      }
    }
    else
    {
      // While paused, startTime moves forward by each frame's delta, so curTime stays frozen.
      if (startTime > 0.0f)
      {
        startTime += Time.deltaTime;
      }
    }
  }

  RecordAward gameAward = null;
  /// <summary>
  /// Shows this round's award and result next to the stored result, which is read after AddResults
  /// has run.
  /// </summary>
  private void OutResults()
  {
    ArenaResult lastResult = ACCOUNT.GetResults(arenaID);
    PUBLIC.OutMenuResults(gameAward, gameResult, lastResult);
  }

  /// <summary>
  /// Buckets the values before sending analytics. The divisions are on ints and truncate before
  /// RoundToInt: an award of 47 becomes 45 and 123 becomes 120. The balance is bucketed by 5 below
  /// 50, by 10 below 100 and by 50 otherwise, so 237 becomes 200.
  /// </summary>
  private void flurrySendArenaResult(uint stars, uint score, int ingameAward)
  {
    if (ingameAward < 50)
    {
      ingameAward = Mathf.RoundToInt(ingameAward / 5) * 5;
    }
    else
    {
      ingameAward = Mathf.RoundToInt(ingameAward / 10) * 10;
    }

    int money = ACCOUNT.getMoney().ingame;
    if (money < 50)
    {
      money = Mathf.RoundToInt(money / 5) * 5;
    }
    else if (money < 100)
    {
      money = Mathf.RoundToInt(money / 10) * 10;    
    }
    else
    {
      money = Mathf.RoundToInt(money / 50) * 50;
    }
    FLURRY.sendArenaResult(recordArena.id, (int)stars, (int)score, ingameAward, money);
  }

  /// <summary>
  /// Sends a coarse account snapshot: stars are bucketed to multiples of 3, enemy count to hundreds
  /// and money to fifties. Each owned weapon id gets its own entry, with counts above 10 cut down
  /// to tens (27 becomes 20).
  /// </summary>
  private void flurrySendAccountState()
  {
    Dictionary<String, String> map = new Dictionary<String, String>();
    map.Add("stars", (Mathf.Floor(ACCOUNT.GetStars() / 3) * 3).ToString());
    map.Add("level", ACCOUNT.GetLevel().ToString());
    map.Add("enemy_count", (Mathf.Round(ACCOUNT.GetEnemyCount() / 100) * 100).ToString());
    map.Add("money_ingame", (Mathf.Round(ACCOUNT.getMoney( ).ingame / 50) * 50).ToString());
    map.Add("arena_count", ACCOUNT.GetCompleteArenaCount().ToString());
    Weapong[] arr = ACCOUNT.GetWeapongList();
    if (arr != null)
    {
      foreach (Weapong weapong in arr)
      {
        if ((weapong != null) && (weapong.count > 0))
        {
          uint count = weapong.count;
          if (count > 10)
          {
            count = (uint)(Mathf.RoundToInt(count / 10) * 10);
          }
          map.Add(weapong.id, count.ToString());
        }
      }
    }
    FLURRY.sendEvent("account", map);
  }

  /// <summary>
  /// Picks a spawn point on this object's z. With even odds it takes either a random x at y equal
  /// to minus half the screen height, or the left or right side, chosen by rounding a random 0..1
  /// to give sign +1 or -1, with y from minus half to plus a third of the screen height. Both axes
  /// pass through screenToWorldX.
  /// </summary>
  private Vector3 GetRandomSidePoint()
  {
    Vector3 res = Vector3.zero;
    if (UnityEngine.Random.Range(-1.0f, 1.0f) > 0.0f)
    {
      float x = screenToWorldX(UnityEngine.Random.Range(-Screen.width / 2, Screen.width / 2));
      float y = -screenToWorldX(Screen.height / 2);
      res = new Vector3(x, y, transform.position.z );
    }
    else
    {
      float x = screenToWorldX(Screen.width / 2) * (1 - 2 * Mathf.Round(UnityEngine.Random.Range(0.0f, 1.0f)));
      float y = screenToWorldX(UnityEngine.Random.Range(-Screen.height / 2, Screen.height / 3));
      res = new Vector3(x, y, transform.position.z );

    }

    return res;
  }

  /// <summary>
  /// Loads the prefab named after the record's upper-cased visual from Fighters, or from
  /// Fighters-Lite at 25 FPS or below. getProtoFighter splits the object name id:count on ':' to
  /// find the prototype.
  /// </summary>
  private GameObject createEnemy( String enemy_id, Vector3 pos )
  {
    RecordFighter enemyRecord = FIGHTERS.GetRecordFighter(enemy_id);
    String prefabPath = "Fighters-Lite";
    if (getFPS() > 25.0f)
    {
      prefabPath = "Fighters";
    }
    prefabPath = prefabPath + "/" + enemyRecord.visual.ToUpper();
    Debug.Log (prefabPath);
    GameObject tObj = GameObject.Instantiate(Resources.Load(prefabPath), pos, transform.rotation) as GameObject;
    
    tObj.name = enemy_id + ":" + enemies.Count;
    tObj.transform.parent = transform;
    
    return tObj;
  }

  /// <summary>
  /// Linear search on the text before the first ':'; returns null when no prototype matches, and
  /// GenerateEnemy then creates one.
  /// </summary>
  private GameObject getProtoFighter(String fighter_id)
  {
    foreach (GameObject obj in protoFighters)
    {
      String[] arr = obj.name.Split(':');
      if (arr[0] == fighter_id)
      {
        return obj;
      }
    }
    return null;
  }

  /// <summary>
  /// Grows the array by one copy; GenerateEnemy calls it when it meets an id with no prototype.
  /// </summary>
  private void addProtoFighter(GameObject obj)
  {
    GameObject[] newObjs = new GameObject[protoFighters.Length + 1];
    protoFighters.CopyTo(newObjs, 0);
    newObjs[newObjs.Length - 1] = obj;
    protoFighters = newObjs;
  }

  /// <summary>
  /// Same grow-by-one copy as addProtoFighter; deathAudioClips must not be null here.
  /// </summary>
  private void addDeathAudioClip(AudioClip clip)
  {
    AudioClip[] newClips = new AudioClip[deathAudioClips.Length + 1];
    deathAudioClips.CopyTo(newClips, 0);
    newClips[newClips.Length-1] = clip;
    deathAudioClips = newClips;
  }
  
  private AudioClip getDeathAudioClip(String clipName)
  {
    foreach (AudioClip clip in deathAudioClips)
    {
      if (clip.name == clipName)
      {
        return clip;
      }
    }
    return null;
  }
  
  /// <summary>
  /// Spawns one enemy at pos by cloning its prototype, then wires a death sound and a FighterEnemy
  /// aimed at home. Death clips are cached by name: a clip not yet cached is loaded from AUDIO and
  /// added when found, and a null clip only logs a warning. The clone must have a descendant named
  /// die; an AudioSource is added to it when absent, with playOnAwake off.
  /// </summary>
  public void GenerateEnemy( String enemy_id, Vector3 pos )
  {
    GameObject prFighter = getProtoFighter(enemy_id);
    if (prFighter == null)
    {
      prFighter = createEnemy(enemy_id, Camera.mainCamera.transform.position + Vector3.back * 100.0f);
      addProtoFighter(prFighter);
    }
    GameObject tObj = GameObject.Instantiate(prFighter, pos, transform.rotation) as GameObject;
    tObj.transform.parent = transform;

    RecordFighter enemyRecord = FIGHTERS.GetRecordFighter(enemy_id);
    String dieClipName = AUDIO.GetDieSoundName(enemy_id);
    AudioClip deathClip = getDeathAudioClip(dieClipName);
    if (deathClip == null)
    {
      deathClip = AUDIO.GetDie(enemy_id);
      Debug.LogWarning(enemy_id + " new deathClip=" + deathClip);
      if (deathClip != null)
      {
        addDeathAudioClip(deathClip);
      }
    }
    GameObject dieObj = ObjBase.findWithNameDeep(tObj, "die");
    if (dieObj.audio == null)
    {
      dieObj.AddComponent<AudioSource>();
    }
    dieObj.audio.clip = deathClip;
    dieObj.audio.playOnAwake = false;
    if (deathClip == null)
    {
      Debug.LogWarning(enemy_id + " has no clip " + dieClipName);
    }

    // The direction is fixed at spawn, from the spawn point to home.
    Vector3 flyDirection = home.transform.position - tObj.transform.position;
    
    FighterEnemy enemyHandle = tObj.AddComponent<FighterEnemy>();
    enemyHandle.Init(this,
                     enemyRecord, 
                     flyDirection);
    // ENEMY_KILL is the message CatchMessage counts as a kill.
    enemyHandle.onTapMessage = ENEMY_KILL;
    enemies.Add( tObj );
  }

  /// <summary>
  /// Uniform pick among the arena's enemy ids; the int overload of Random.Range excludes the upper
  /// bound.
  /// </summary>
  private void GenerateEnemy()
  {
    int i = UnityEngine.Random.Range(0, recordArena.enemy_ids.Length);
    GenerateEnemy(recordArena.enemy_ids[i], GetRandomSidePoint());
  }

  /// <summary>
  /// Returns one more than the last index whose threshold dt has reached: thresholds 60/120/180 and
  /// dt 130 give 2.
  /// </summary>
  private uint CalcStars(float dt)
  {
    uint res = 0;
    for (int i = 0; i < recordArena.time_per_star.Length; ++i)
    {
      if (recordArena.time_per_star[i] <= dt)
      {
        res = (uint)(i + 1);
      }
    }
    return res;
  }

  /// <summary>
  /// The sprites up to the star count show star.png and the rest star-empty.png.
  /// </summary>
  private void SetStars(uint stars)
  {
    for (int i = 0; i < 3; ++i)
    {
      String star_frame = "star-empty.png";
      if (stars >= (i + 1))
      {
        star_frame = "star.png";
      }
      sprStars[i].setPictureName(star_frame);
    }
  }

  /// <summary>
  /// Next remaining-time mark for a score popup: the multiple of 30 at or below dt but at least 10,
  /// or -1 (none) once dt is 10 or less. Examples: 75 gives 60, 25 gives 10, 8 gives -1.
  /// </summary>
  private static float CalcNextPopupTime(float dt)
  {
    if (dt > 10.0f)
    {
      return Mathf.Max (10.0f, Mathf.Floor (dt / 30.0f) * 30.0f);
    }
    return -1.0f;
  }

  /// <summary>
  /// Drops entries whose objects were destroyed, which Unity's overloaded null comparison catches,
  /// and returns how many remain; this also replaces the list that GetEnemiesList hands out.
  /// </summary>
  private float GetEnemiesCount()
  {
    if ((enemies == null) || (enemies.Count < 1))
    {
      return 0;
    }

    ArrayList newEnemies = new ArrayList( );
    for (int i = 0; i < enemies.Count; ++i)
    {
      if ((GameObject)enemies[i] != null)
      {
        newEnemies.Add(enemies[i]);
      }
    }
    enemies = newEnemies;
    return enemies.Count;
  }

  /// <summary>
  /// Creates the chopper once, hidden, at home's x and y with z brought to 0.
  /// </summary>
  private void InitChopper()
  {
    if (chopper == null)
    {
      chopper = GameObject.Instantiate(Resources.Load("CHOPPER"), home.transform.position + Vector3.back * (home.transform.position.z), home.transform.rotation) as GameObject;
      chopper.transform.parent = transform;
      chopper.SetActive(false);

    }
  }

  /// <summary>
  /// The chopper must exist and have Animation and AudioSource components.
  /// </summary>
  private void StartChopper()
  {
    chopper.SetActive(true);
    chopper.animation.Play();
    chopper.audio.Play();
  }

  /// <summary>
  /// Index of the last threshold the chopper was started for, so each threshold starts it once.
  /// </summary>
  int chopStars = -1;

  /// <summary>
  /// Called on every running frame with the elapsed time. It recomputes stars and starts the
  /// chopper when a threshold not yet used is within half the chopper clip's length. A new star
  /// shows the star popup and sprites and restarts the popup schedule from rt-5. Otherwise, when rt
  /// falls to nextPopupTime, the score popup shows that mark and the next mark is taken from rt-1,
  /// so reaching 60 gives a popup and a next mark of 30.
  /// </summary>
  private void CheckPopupTime(float dt)
  {
    uint stars = 0;

    uint[] tps = recordArena.time_per_star;
    Debug.Log(chopper);
    for (int i = 0; i < tps.Length; ++i)
    {
      if (dt >= tps[i])
      {
        stars = (uint)(i + 1);
      }

      if (i > chopStars)
      {
        if ((chopper != null) && (tps[i] - dt <= chopper.animation.clip.length / 2.0f))
        {
          StartChopper();
          chopStars = i;
        }
      }
    }
    float rt = getRestTime(stars, dt);
    // Arms the schedule whenever none is pending and more than 10 s remain, for example after a
    // new star raises rt.
    if ((nextPopupTime < 0.0f) && (rt > 10))
    {
      nextPopupTime = CalcNextPopupTime(rt);
    }
    if (stars > starsLast)
    {
      OutPopupStars(stars);
      SetStars(stars);
      starsLast = stars;
      nextPopupTime = CalcNextPopupTime(rt - 5.0f);
    }
    else if (rt <= nextPopupTime)
    {
      PUBLIC.OutPopupScore((uint)nextPopupTime);
      nextPopupTime = CalcNextPopupTime(rt - 1.0f);
    }
  }

  uint starsLast = 0;
  GameObject popupStars = null;

  /// <summary>
  /// Creates the popup 10 units along Vector3.forward from the camera's position and parents it to
  /// this object; later calls reuse it.
  /// </summary>
  private void InitPopupStars()
  {
    if (popupStars == null)
    {
      Transform camTr = Camera.mainCamera.transform;
      popupStars = GameObject.Instantiate ( Resources.Load ("POPUP-SCORE-STARS"),
                                            camTr.position + Vector3.forward * 10,
                                            camTr.rotation ) as GameObject;
      popupStars.transform.parent = transform; 
    }
  }

  /// <summary>
  /// The text comes from the localization key popup-star plus the star count and is set on every
  /// descendant named txt; the object needs Animation and AudioSource components.
  /// </summary>
  private void OutPopupStars(uint stars)
  {
    if (popupStars == null)
    {
      InitPopupStars();
    }
    popupStars.SetActive(true);
    Debug.Log("-->> OutPopupStars: " + stars);
    GameObject[] objs = ObjBase.findWithNameDeepSet(popupStars, "txt");
    foreach(GameObject obj in objs)
    {
      ObjectText objText = obj.GetComponent<ObjectText>();
      objText.setTextAll( RecordLocalization.getStringLoc("popup-star" + stars).getString() );
      objText.redraw();
    }

    popupStars.animation.Play();
    popupStars.audio.Play();
  }

  /// <summary>
  /// Decorative spot at a random side point on z 0, with a random rotation about the z axis and a
  /// uniform scale from 0.3 to 1.
  /// </summary>
  private void AddSpot()
  {
    Vector3 spotPos = GetRandomSidePoint();
    Quaternion spotRotation = Quaternion.AngleAxis(UnityEngine.Random.Range(0.0f, 360.0f), Vector3.forward);
    Vector3 spotScale = Vector3.one * UnityEngine.Random.Range(0.3f, 1.0f);
    spotPos.z = 0.0f;
    GameObject spot = GameObject.Instantiate(Resources.Load("SPOT-GREEN"), spotPos, spotRotation) as GameObject;
    spot.transform.localScale = spotScale;
    spot.transform.parent = transform;
    Debug.Log("------------ AddSpot ------");
  }
  
  /// <summary>
  /// Time of the last placed weapon, or a time pushed 0.5 s into the future to hold off placement.
  /// </summary>
  float lastTouchTime = 0.0f;
  
	/// <summary>
	/// Places the selected weapon where the game area is touched, throttled: a touch must have
	/// moved more than 50 units with over 0.2 s passed, or over 0.5 s must have passed. During a
	/// pause each touch pushes lastTouchTime 0.5 s ahead, so nothing is placed and placement stays
	/// blocked for at least 0.7 s after the last paused touch.
	/// </summary>
	protected override void onGlobalTouchAction ()
  {
    if (pauseCount > 0)
    {
      lastTouchTime = Time.time + 0.5f;
    }
    if ((currentWeapongId != null) && gameAreaTouched())
    {
      Vector3 currTouchPos = getTouchPoint();
      if ((((currTouchPos - lastTouchPos).magnitude > 50) && (Time.time - lastTouchTime > 0.2f)) || 
           (Time.time - lastTouchTime > 0.5f))
      {
        lastTouchPos = currTouchPos;
        lastTouchTime = Time.time;
        Vector3 tPos = currTouchPos;
        tPos.z = transform.position.z;
        shoutWeapong(tPos);
      }
    }
  }

  /// <summary>
  /// Adds MAPS awards only for stars not earned in earlier plays: the first new star's item id is
  /// kept, and counts and money add up. A kill bonus of kills/60, /50 or /40 for one, two or three
  /// stars goes to in-game money. Example: 1 star before, 3 now and 200 kills give the awards for
  /// stars 2 and 3 plus round(200/40)=5.
  /// </summary>
  RecordAward getAward(float dt)
  {
    uint lastStars = ACCOUNT.GetStars(recordArena.id);
    uint curStars = CalcStars(dt);

    RecordAward res = new RecordAward();
    res.money = new Money();

    if (curStars > 0)
    {
      for (int i = 1; i <= curStars; ++i)
      {
        if (i > lastStars)
        {
          RecordAward award = MAPS.GetAward( recordArena.id, (uint)i );
          if (res.item_id == null)
          {
            res.item_id = award.item_id;
          }
          res.item_count += award.item_count;

          res.money = res.money.Add(award.money);
        }
      }
      float kfactor = 1.0f / 60;
      switch (curStars)
      {
      case 2: kfactor = 1.0f / 50;
        break;
      case 3: kfactor = 1.0f / 40;
        break;
      }

      res.money.ingame += Mathf.RoundToInt(enemyKillCount * kfactor);
    }

    return res;
  }

	/// <summary>
	/// Returns the field itself, not a copy; GetEnemiesCount may later replace it with a new list.
	/// </summary>
	public ArrayList GetEnemiesList ()
  {
    return enemies;
	}

  /// <summary>
  /// Appends by copying into an array one longer; GetObstacles returns null until the first call.
  /// </summary>
  public void AddObstacle(FighterWeapong obstacle)
  {
    FighterWeapong[] newObstacles = null;
    if (obstacles != null)
    {
      newObstacles = new FighterWeapong [obstacles.Length + 1];
      obstacles.CopyTo (newObstacles, 0);
    }
    else
    {
      newObstacles = new FighterWeapong [1];
    }

    newObstacles [newObstacles.Length - 1] = obstacle;

    obstacles = newObstacles;
  }

  public FighterWeapong[] GetObstacles()
  {
    return obstacles;
  }

  /// <summary>
  /// True when the current touch belongs to any GAME-AREA object.
  /// </summary>
  private bool gameAreaTouched()
  {
    if (gameArea != null)
    {
      foreach(GameObject area in gameArea)
      {
        if (TouchObject.isTouchID( area.GetInstanceID()))
        {
          return true;
        }
      }
    }
    return false;
  }

  /// <summary>
  /// Set once when the round ends; it stops timing, spawning and any second result.
  /// </summary>
  bool finish = false;
  /// <summary>
  /// Set by the ENEMY_HOME message; ends the round on the next running frame.
  /// </summary>
  bool enemyAtHome = false;
  ArenaResult gameResult = null;
  
  /// <summary>
  /// Dispatches messages by name. Any unmatched message containing SET_WEAPONG selects a weapon:
  /// the SET_WEAPONG: prefix is stripped and an empty id clears the selection. lastTouchTime is
  /// pushed 0.5 s ahead so the same tap does not also place a weapon.
  /// </summary>
  protected override void CatchMessage (string message)
  {
    switch (message)
    {
    case "START-GAME":
        StartGame();
        break;
      case "MESSAGE-ARENA-EXIT":
        ObjBase.ROOT.GetComponent<ROOT>().MessageManager ("MESSAGE-ARROW-BACK");
        break;
      case "MESSAGE-ARENA-RESTART":
        ObjBase.ROOT.GetComponent<ROOT>().MessageManager ("MESSAGE-SCENE-RESTART");
        break;
      case "MESSAGE-ARENA-PAUSE":
        PUBLIC.OutMenu("MENU-ARENA-PAUSE");
        break;
    case ENEMY_KILL:
        enemyKillCount++;
        SetTexts(txtKillCounts, enemyKillCount.ToString());
        break;
    case ENEMY_HOME:
      enemyAtHome = true;
      break;
    default:
      if (message.Contains(SET_WEAPONG))
      {
        currentWeapongId = message.Replace("SET_WEAPONG:", String.Empty);
        if ((currentWeapongId != null) && (currentWeapongId.Length < 1))
        {
          currentWeapongId = null;
        }
        lastTouchTime = Time.time + 0.5f;
        Debug.Log("---->> GAME: currentWeapomg=" + currentWeapongId);
      }
      break;
    }    
  }

}
