/*
 * Checks the game's data layer against the headless engine: saving and reloading the account, the
 * hex and DES helpers, comparing money, keeping arena results, the analytics events sent when an
 * arena ends, shop lots opened by stars, and that every arena's records resolve. Most tests begin
 * with TestWorld.Reset, so each starts from a fresh account and world.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection one at a time; the engine and the account are static, so
/// tests sharing them must not overlap.
/// </summary>
[Collection("engine")]
public class DataTests
{
	static string SavePath(string file)
	{
		// Save files are looked up under Application.persistentDataPath, the folder the account
		// writes to.
		return Path.Combine(Application.persistentDataPath, file);
	}

	[Fact]
	public void CoinsAreSavedEncryptedAndSurviveAReload()
	{
		TestWorld.Reset();
		ACCOUNT.AddMoney(new Money() { ingame = 25 });
		ACCOUNT.Save();
		// Reset reloads the account from the save file (the corrupted-file case below depends on
		// this too), so 25 here shows the coins survived the round trip.
		ACCOUNT.Reset();
		Assert.Equal(25, ACCOUNT.getMoney().ingame);

		byte[] bytes = File.ReadAllBytes(SavePath("account.save"));
		// The saved bytes must not parse as XML text; that is the only sign of encryption this
		// test checks.
		Assert.ThrowsAny<XmlException>(() => new XmlDocument().LoadXml(Encoding.UTF8.GetString(bytes)));

		// an unreadable save starts a new profile
		File.WriteAllBytes(SavePath("account.save"), new byte[] { 1, 2, 3 });
		ACCOUNT.Reset();
		Assert.Equal(0, ACCOUNT.getMoney().ingame);
	}

	[Fact]
	public void DesMacOfTheKnownMessageMatchesAndHexReadsBothCases()
	{
		DesHelper.TestMac();
		// Mixed-case input reads back as upper-case hex: 00ff3cA0 gives 00FF3CA0.
		Assert.Equal("00FF3CA0", HexHelper.ToHexString(HexHelper.HexStringToByteArray("00ff3cA0")));
	}

	[Fact]
	public void MoneyIsComparedByRealThenSpecialThenIngameCoins()
	{
		Assert.True(new Money { real = 1, ingame = 6 }.More(new Money { real = 1, ingame = 5 }));
		Assert.False(new Money { real = 1, ingame = 5 }.More(new Money { real = 1, ingame = 6 }));
		// Real coins decide first: 1 real beats 99 special plus 999 in-game.
		Assert.True(new Money { real = 1 }.More(new Money { special = 99, ingame = 999 }));
	}

	[Fact]
	public void ResultsKeepTheBestStarsAndAddKills()
	{
		TestWorld.Reset();
		ACCOUNT.AddResults("SCENE-01", 2, 10, 50f);
		ACCOUNT.AddResults("SCENE-01", 1, 5, 40f);
		ACCOUNT.Save();
		ACCOUNT.Reset();

		ArenaResult result = ACCOUNT.GetResults("SCENE-01");
		// Stars keep the better of 2 and 1, kills add up (10 + 5 = 15), and the time stays 50
		// rather than the second run's 40.
		Assert.Equal(2u, result.stars);
		Assert.Equal(15u, result.enemy_count);
		Assert.Equal(50f, result.time);
		Assert.Equal(15u, ACCOUNT.GetEnemyCount());
	}

	[Fact]
	public void ArenaEndSendsItsResultAndTheAccountToAnalyticsInBuckets()
	{
		TestWorld.Reset();
		ACCOUNT.AddMoney(new Money() { ingame = 137 });
		TestWorld.Arena(1);
		TestWorld.Frames(2);
		string log = TestWorld.Logged(() =>
		{
			((FighterTower)UnityEngine.Object.FindObjectsOfType(typeof(FighterTower))[0]).addDamage(1000);
			TestWorld.Frames(2);
		});
		// The account held 137 coins but is logged as 100, so amounts go out in buckets rather
		// than exactly.
		Assert.Contains("FlurryAndroid: event arenaResult {arena id=SCENE-01, stars=0, score=0, award ingame=0, account ingame=100, device_id=", log);
		Assert.Contains("FlurryAndroid: event account {stars=0, level=1, enemy_count=0, money_ingame=100, arena_count=0}", log);
		// Guards that the events were sent while an analytics session was open.
		Assert.DoesNotContain("no session open", log);
	}

	[Fact]
	public void ANewPlayerHasNoLotAndStarsInTheSwampArenaOpenItsLot()
	{
		TestWorld.Reset();
		// A new player gets null here, not an empty array.
		Assert.Null(SHOP.GetLotItems());

		ACCOUNT.AddResults(MAPS.GetAwardArenaId("SWAMP"), 1, 10, 50f);
		LotItem[] lots = SHOP.GetLotItems();
		Assert.Single(lots);
		Assert.Same(SHOP.GetLotItem("SWAMP"), lots[0]);
		Assert.True(lots[0].cost.ingame > 0);
	}

	[Fact]
	public void EveryArenaResolvesItsEnemiesTowerAndAwards()
	{
		TestWorld.Reset();
		for (uint i = 0; i < MAPS.GetArenaCount(); i++)
		{
			RecordArena arena = MAPS.GetRecordArena(i);
			foreach (string id in arena.enemy_ids)
				Assert.NotNull(FIGHTERS.GetRecordFighter(id));
			RecordTower tower = TOWERS.GetRecordTower(arena.tower_id);
			Assert.True(tower.stats.healthMax > 0 && tower.radius > 0, arena.tower_id);
			// An obstacle that names an item_id is checked through that item's record, since the
			// visual is expected there.
			if (tower.obstacle_ids != null)
				foreach (string id in tower.obstacle_ids)
				{
					RecordWeapong obstacle = WEAPONGS.GetRecordWeapong(id);
					if (obstacle.item_id != null)
						obstacle = WEAPONGS.GetRecordWeapong(obstacle.item_id);
					Assert.NotNull(obstacle.visual);
				}
			for (uint stars = 1; stars <= 3; stars++)
			{
				RecordAward award = arena.getAward(stars);
				if (award.item_id == null)
					continue;
				RecordWeapong weapong = WEAPONGS.GetRecordWeapong(award.item_id);
				Assert.NotNull(weapong.visual);
				// A description equal to id + ":about" would be the bare key, so this asserts that
				// a real text exists.
				Assert.NotEqual(weapong.id + ":about", weapong.getDescription());
				// Each award weapon's shop lot must be opened by the arena that awards it.
				Assert.Equal(arena.id, SHOP.GetLotItem(weapong.id).require_arena);
			}
		}
	}
}
