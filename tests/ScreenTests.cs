/*
 * Drives screens through the headless engine: each test resets the world, runs frames, sends
 * messages or taps world points, and then checks which menus and scenes exist, what their texts
 * show and what the account holds. One, Count and Text find objects and labels by type and name,
 * and SceneText builds a text object the way a scene file would. Frame counts give fades, menus
 * and scene changes time to finish before the asserts.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class ScreenTests
{
	/// <summary>
	/// Fails unless exactly one object of type T exists, then returns it.
	/// </summary>
	static T One<T>() where T : Object
	{
		T[] found = Object.FindObjectsOfType(typeof(T)) as T[];
		Assert.Single(found);
		return found[0];
	}

	static int Count<T>()
	{
		return Object.FindObjectsOfType(typeof(T)).Length;
	}

	static string Text(Component menu, string name)
	{
		// Searches the menu's whole tree for the named child and reads its ObjectText; a missing
		// child or text fails the test instead of returning a value.
		return ObjBase.findWithNameDeep(menu.gameObject, name).GetComponent<ObjectText>().getText();
	}

	// A scene object with a text and T, as a scene file would hold it.
	static ObjectText SceneText<T>() where T : Component
	{
		GameObject obj = new GameObject(typeof(T).Name);
		// Parenting under the current scene puts the object in that scene's tree.
		obj.transform.parent = SCENE.currentScene.transform;
		ObjectText txt = obj.AddComponent<ObjectText>();
		// T is added after the text, so the text is already on the object when T arrives.
		obj.AddComponent<T>();
		return txt;
	}

	[Fact]
	public void QuestMessageFadesOutSwapsTheSceneForItsArenaAndFadesBackIn()
	{
		TestWorld.Reset();
		TestWorld.Frames(15);
		SCENE start = SCENE.currentScene;
		// No fade exists before the quest message is sent.
		Assert.Equal(0, Count<DARKNESS>());

		ObjBase.SendMessageUp("MESSAGE-SCENE-QUEST-2");
		TestWorld.Frames(4);
		// Four frames in, the darkening is part way: its alpha lies strictly between 0 and 1.
		float alpha = One<DARKNESS>().renderer.material.color.a;
		Assert.True(alpha > 0f && alpha < 1f, "darkening: " + alpha);
		Assert.True(start != null);

		TestWorld.Frames(10);
		// Assert.True with == is used because Assert.Null checks the bare reference and ignores
		// any == operator that Object defines.
		Assert.True(start == null, "the start scene is deleted");
		Assert.Equal("scene-arena-72", SCENE.currentScene.name);
		// The new arena scene must hang directly under ROOT.
		Assert.Same(ObjBase.ROOT.transform, SCENE.currentScene.transform.parent);
		Assert.Equal("SCENE-02", GAME.arenaID);

		TestWorld.Frames(15);
		// Fifteen more frames finish the fade-in and remove the darkness.
		Assert.Equal(0, Count<DARKNESS>());
	}

	[Fact]
	public void PauseMessageOpensThePauseMenuWhichHoldsTheGameUntilClosed()
	{
		TestWorld.Reset();
		TestWorld.Arena(1);
		TestWorld.Frames(15);
		ObjBase.SendMessageUp("MESSAGE-ARENA-PAUSE");
		TestWorld.Frames(2);
		One<MenuArenaPause>();
		// Opening the menu raises the pause count to 1; closing it must bring it back to 0.
		Assert.Equal(1, GAME.pauseCount);

		// (0, -250) is where the close tap lands; the level-up test below taps the same point to
		// close its menu.
		TestWorld.TapWorld(0, -250);
		TestWorld.Frames(2);
		Assert.Equal(0, Count<MenuArenaPause>());
		Assert.Equal(0, GAME.pauseCount);
	}

	[Fact]
	public void PauseMenuButtonsSwitchSoundMusicAndLanguage()
	{
		TestWorld.Reset();
		TestWorld.Arena(1);
		TestWorld.Frames(15);
		ObjBase.SendMessageUp("MESSAGE-ARENA-PAUSE");
		TestWorld.Frames(2);

		// (-200, 100) toggles mute, (0, 100) toggles music (tapped twice to show it comes back on)
		// and (200, 100) switches the language.
		TestWorld.TapWorld(-200, 100);
		Assert.True(ObjBase.mute);
		TestWorld.TapWorld(0, 100);
		Assert.True(SoundManager.MANAGER.isMuted());
		TestWorld.TapWorld(0, 100);
		Assert.False(SoundManager.MANAGER.isMuted());
		TestWorld.TapWorld(200, 100);
		Assert.Equal("RUSSIAN", PUBLIC.Language());

		// After the language switch the pause menu is gone and the main scene is loaded.
		TestWorld.Frames(15);
		Assert.Equal(0, Count<MenuArenaPause>());
		Assert.Equal("scene-main", SCENE.currentScene.name);
	}

	[Fact]
	public void SoundLoopsAndFollowsMuteMusicPlaysThroughTheManagerAndAnEffectRepeatIsSkipped()
	{
		TestWorld.Reset();
		ObjectSoundPlayer player = new GameObject("player").AddComponent<ObjectSoundPlayer>();
		player.sound = TestWorld.Clip("wind", 0.1f);
		player.music = TestWorld.Clip("tune", 10f);
		TestWorld.Frames(10);
		// The test takes isPlaying after ten frames as the sign that the 0.1 s sound loops.
		Assert.True(player.audio.isPlaying);
		Assert.Same(player.music, SoundManager.MANAGER.audio.clip);
		Assert.True(SoundManager.MANAGER.audio.isPlaying);
		// Mute stops the sound within one frame; mute is then set back to false so the effect
		// checks run unmuted.
		ObjBase.mute = true;
		TestWorld.Frames(1);
		Assert.False(player.audio.isPlaying);
		ObjBase.mute = false;

		AudioClip hit = TestWorld.Clip("hit", 1f);
		ObjBase[] effects = { new GameObject("a").AddComponent<ObjBase>(), new GameObject("b").AddComponent<ObjBase>() };
		foreach (ObjBase effect in effects)
		{
			effect.gameObject.AddComponent<AudioSource>().playOnAwake = false;
			effect.audio.clip = hit;
			// Both effects play the same clip in the same frame: the first plays, the second is
			// skipped as a repeat.
			effect.playAudio();
		}
		Assert.True(effects[0].audio.isPlaying);
		Assert.False(effects[1].audio.isPlaying);
		TestWorld.Frames(9);
		// Nine frames later the same clip plays on the second effect, so the repeat check covers
		// only a short time.
		effects[1].playAudio();
		Assert.True(effects[1].audio.isPlaying);
	}

	[Fact]
	public void WeaponIsBoughtWithEnoughCoinsAndTheBankOpensWithout()
	{
		TestWorld.Reset();
		ACCOUNT.AddMoney(new Money() { ingame = 12 });
		PUBLIC.OutMenuBuy("SWAMP");
		TestWorld.Frames(2);
		MenuBuyWeapong menu = One<MenuBuyWeapong>();
		// The same two taps, (200, 0) then (0, -170), also drive the home-upgrade menu below.
		TestWorld.TapWorld(200, 0);
		TestWorld.TapWorld(0, -170);
		Assert.Equal(2u, ACCOUNT.GetWeapongCount("SWAMP"));
		// 12 coins less the 2 left show that the SWAMP purchase cost 10.
		Assert.Equal(2, ACCOUNT.getMoney().ingame);
		Assert.False(menu.gameObject.activeSelf);
		Assert.Equal(0, Count<MenuIAP>());

		PUBLIC.OutMenuBuy("GRENADE");
		TestWorld.Frames(2);
		// With only 2 coins the grenade is not bought and the bank menu (MenuIAP) opens instead.
		TestWorld.TapWorld(0, -170);
		Assert.Equal(0u, ACCOUNT.GetWeapongCount("GRENADE"));
		Assert.Equal(2, ACCOUNT.getMoney().ingame);
		One<MenuIAP>();
	}

	[Fact]
	public void UnpaidBankPurchaseAnswersWithTheErrorMessageAndAPaidOneCreditsItsCoins()
	{
		TestWorld.Reset();
		TestWorld.Frames(15);
		ObjBase.SendMessageUp("MESSAGE-OPEN-BANK");
		TestWorld.Frames(2);
		// The first bank offer is tapped with no payment set up, so the purchase fails and an
		// error message replaces the bank.
		TestWorld.TapWorld(-200, 100);
		TestWorld.Frames(30);

		Assert.Equal(0, Count<MenuIAP>());
		MenuMessage message = One<MenuMessage>();
		Assert.Equal("ERROR!", Text(message, "txt-title"));
		Assert.Equal(RecordLocalization.getStringLoc("IAP-FAIL").getString(), Text(message, "txt-info"));
		Assert.Equal(0, ACCOUNT.getMoney().ingame);

		TestWorld.TapWorld(0, -250);
		ObjBase.SendMessageUp("MESSAGE-OPEN-BANK");
		TestWorld.Frames(2);
		// Set before the tap at (200, 100), so that purchase is the paid one.
		IAB.PayNextPurchaseForTest();
		TestWorld.TapWorld(200, 100);
		TestWorld.Frames(30);
		Assert.Equal("~350", Text(One<MenuMessage>(), "txt-value"));
		// Reset reloads the saved account, so 350 here shows the credit was written to the save.
		ACCOUNT.Reset();
		Assert.Equal(350, ACCOUNT.getMoney().ingame);
	}

	[Fact]
	public void ANewPlayersComicsEndInTheFirstArena()
	{
		TestWorld.Reset();
		TestWorld.Frames(15);
		ObjBase.SendMessageUp("SCENE-COMICS:scene-comics");
		TestWorld.Frames(15);
		Assert.Equal("scene-comics", SCENE.currentScene.name);

		ObjBase.SendMessageUp("COMICS-FINISH");
		TestWorld.Frames(15);
		// The comics end in arena 71, SCENE-01, while quest 2 in the first test leads to arena 72,
		// SCENE-02.
		Assert.Equal("scene-arena-71", SCENE.currentScene.name);
		One<GAME>();
		Assert.Equal("SCENE-01", GAME.arenaID);
	}

	[Fact]
	public void HomeUpgradeRaisesTheHomesHealth()
	{
		TestWorld.Reset();
		TestWorld.Arena(1);
		TestWorld.Frames(2);
		FighterTower home = One<FighterTower>();
		float healthMax = home.stats.healthMax;
		ACCOUNT.AddMoney(new Money() { ingame = 10 });

		PUBLIC.OutMenuHomeUpgrade(home);
		TestWorld.Frames(2);
		TestWorld.TapWorld(200, 0);
		TestWorld.TapWorld(0, -170);
		// The upgrade adds 2 to the home's maximum health and costs 2 coins, leaving 8 of the 10.
		Assert.Equal(healthMax + 2, home.stats.healthMax);
		Assert.Equal(8, ACCOUNT.getMoney().ingame);
	}

	[Fact]
	public void ResultsMenuShowsKillsTimeAndBest()
	{
		TestWorld.Reset();
		// A time of 34.04 must show as 34, whole seconds only.
		PUBLIC.OutMenuResults(null, new ArenaResult() { score = 12, time = 34.04f }, new ArenaResult() { score = 20, time = 50f });
		TestWorld.Frames(2);
		MenuArenaWin menu = One<MenuArenaWin>();
		Assert.Equal("12", Text(menu, "txt-count"));
		Assert.Equal("34", Text(menu, "txt-time"));
		Assert.Equal("20", Text(menu, "txt-best-count"));
		Assert.Equal("50", Text(menu, "txt-best-time"));
	}

	[Fact]
	public void HudCountersShowTheAccountAndFollowItsChanges()
	{
		TestWorld.Reset();
		TestWorld.Frames(15);
		ObjectText coins = SceneText<ControlMoneyIngame>();
		// Set before any frame runs; the expected coin texts start with ~.
		coins.GetComponent<ControlMoneyIngame>().useCoin = true;
		ObjectText stars = SceneText<ControlStars>();
		ObjectText level = SceneText<ControlLevel>();
		TestWorld.Frames(2);
		Assert.Equal("~0", coins.getText());
		// 63 is the star total shown; a new player has 0 stars and level 1.
		Assert.Equal("0/63", stars.getText());
		Assert.Equal("1", level.getText());

		for (uint i = 0; i < 3; i++)
			ACCOUNT.AddResults(i, 3, 10, 90f);
		ACCOUNT.AddMoney(new Money() { ingame = 25 });
		Assert.Equal("~25", coins.getText());
		Assert.Equal("9/63", stars.getText());
		Assert.Equal("2", level.getText());
		// Made after the results, so it must read 30 (3 arenas × 10 kills) as soon as it starts.
		ObjectText kills = SceneText<ControlEnemyCount>();
		TestWorld.Frames(2);
		Assert.Equal("30", kills.getText());
	}

	[Fact]
	public void CrossingNineStarsShowsTheLevelUpBeforeTheResults()
	{
		TestWorld.Reset();
		ACCOUNT.AddResults("SCENE-01", 3, 10, 90f);
		ACCOUNT.AddResults("SCENE-02", 3, 10, 90f);
		ACCOUNT.AddResults("SCENE-03", 2, 10, 90f);
		// 3 + 3 + 2 = 8 stars leaves no pending event; the fourth arena's star brings the total to
		// 9 and level 2.
		Assert.False(ACCOUNT.HasEvents());
		ACCOUNT.AddResults("SCENE-04", 1, 10, 60f);
		PUBLIC.OutMenuResults(null, new ArenaResult() { stars = 3, score = 10, time = 90f }, null);
		TestWorld.Frames(2);
		// The pending level-up is shown first and used up, so HasEvents turns false and no results
		// menu exists yet.
		Assert.Equal("2", Text(One<MenuLevelUp>(), "txt-level"));
		Assert.Equal(0, Count<MenuArenaWin>());
		Assert.False(ACCOUNT.HasEvents());

		// Closing the level-up menu brings up the results, showing the 10 kills passed in.
		TestWorld.TapWorld(0, -250);
		TestWorld.Frames(2);
		Assert.Equal(0, Count<MenuLevelUp>());
		Assert.Equal("10", Text(One<MenuArenaWin>(), "txt-count"));
	}

	[Fact]
	public void TappingAQuestPointOnTheMapStartsItsArena()
	{
		TestWorld.Reset();
		TestWorld.Frames(15);
		GameObject point = new GameObject("questpoint-2");
		point.tag = "QUESTPOINT";
		point.transform.position = new Vector3(100, 100, 0);
		point.transform.parent = SCENE.currentScene.transform;
		// A tap at (100, 100) lands in the middle of this 60 × 60 box.
		point.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
		new GameObject("zones").AddComponent<MenuZones>();
		TestWorld.Frames(2);

		TestWorld.TapWorld(100, 100);
		TestWorld.Frames(15);
		// The expected arena is the same one MESSAGE-SCENE-QUEST-2 opens in the first test.
		Assert.Equal("scene-arena-72", SCENE.currentScene.name);
		One<GAME>();
		Assert.Equal("SCENE-02", GAME.arenaID);
	}

	[Fact]
	public void MapOpensOnThePageAfterTheArenaJustWonButNotPastTheLastPage()
	{
		TestWorld.Reset();
		ACCOUNT.AddResults("SCENE-02", 1, 10, 50f);
		GAME.arenaID = "SCENE-02";
		GameObject map = new GameObject("map");
		map.transform.parent = SCENE.currentScene.transform;
		GameObject[] pages = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			pages[i] = new GameObject(i.ToString());
			// Pages sit one 768-wide screen apart, at x = 0 and x = 768.
			pages[i].transform.position = new Vector3(768 * i, 0, 0);
			pages[i].transform.parent = map.transform;
		}
		foreach (string name in new[] { "button-left", "button-right" })
		{
			GameObject button = new GameObject(name);
			button.transform.parent = map.transform;
			button.AddComponent<BoxCollider>();
			button.AddComponent<SpriteTextureMap2D>();
			button.AddComponent<ObjectButtonSprite>();
		}
		map.AddComponent<ControlMap>().screensOnPage = 1;
		TestWorld.Frames(2);

		// The map moved left by 768, so the second page sits at 0; with only two pages that is the
		// last one, and the right button's collider must be off.
		Assert.Equal(-768f, pages[0].transform.position.x);
		Assert.Equal(0f, pages[1].transform.position.x);
		Assert.False(ObjBase.findWithNameDeep(map, "button-right").collider.enabled);
	}

	[Fact]
	public void AWeaponButtonWithoutAKnownWeaponOpensNoBuyMenu()
	{
		TestWorld.Reset();
		Scenes.WeapongButton(SCENE.currentScene.gameObject, "NONE", new Vector3(0, 0, -1));
		TestWorld.Frames(2);

		// The tap at (0, 75) is aimed at the NONE button.
		TestWorld.TapWorld(0, 75);
		TestWorld.Frames(2);
		Assert.Equal(0, Count<MenuBuyWeapong>());
	}

	[Fact]
	public void ATallerScreenWidensTheViewAndEdgeObjectsFollow()
	{
		TestWorld.Reset();
		Screen.width = 720;
		Screen.height = 1280;
		TestWorld.Frames(1);
		// The view keeps a half-width of 384 (768 / 2), so the orthographic size grows with the
		// aspect: 384 × 1280 / 720 ≈ 682.67.
		Assert.Equal(384f * 1280 / 720, Camera.main.orthographicSize, 3);

		ObjectOnSide corner = new GameObject("corner").AddComponent<ObjectOnSide>();
		corner.alignX = ObjectOnSide.AlignX.RIGHT;
		corner.alignY = ObjectOnSide.AlignY.TOP;
		ObjectUnderBanner bottom = new GameObject("bottom").AddComponent<ObjectUnderBanner>();
		TestWorld.Frames(2);
		// The top-right object sits at x = 384 and y = the orthographic size; the bottom object
		// sits at minus that size.
		Assert.Equal(384f, corner.transform.position.x, 3);
		Assert.Equal(Camera.main.orthographicSize, corner.transform.position.y, 3);
		Assert.Equal(-Camera.main.orthographicSize, bottom.transform.position.y, 3);

		Screen.height = 1024;
		TestWorld.Frames(1);
		// After the height drops to 1024 the corner follows: 384 × 1024 / 720 ≈ 546.13.
		Assert.Equal(384f * 1024 / 720, corner.transform.position.y, 3);
	}
}
