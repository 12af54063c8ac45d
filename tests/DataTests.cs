using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class DataTests
{
	static string SavePath(string file)
	{
		return Path.Combine(Application.persistentDataPath, file);
	}

	[Fact]
	public void CoinsAreSavedEncryptedAndSurviveAReload()
	{
		TestWorld.Reset();
		ACCOUNT.AddMoney(new Money() { ingame = 25 });
		ACCOUNT.Save();
		ACCOUNT.Reset();
		Assert.Equal(25, ACCOUNT.getMoney().ingame);

		byte[] bytes = File.ReadAllBytes(SavePath("account.save"));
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
		Assert.Equal("00FF3CA0", HexHelper.ToHexString(HexHelper.HexStringToByteArray("00ff3cA0")));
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
		Assert.Equal(2u, result.stars);
		Assert.Equal(15u, result.enemy_count);
		Assert.Equal(50f, result.time);
		Assert.Equal(15u, ACCOUNT.GetEnemyCount());
	}

	[Fact]
	public void CrossingNineStarsQueuesALevelUpEvent()
	{
		TestWorld.Reset();
		ACCOUNT.AddResults("SCENE-01", 3, 10, 90f);
		ACCOUNT.AddResults("SCENE-02", 3, 10, 90f);
		ACCOUNT.AddResults("SCENE-03", 2, 10, 90f);
		Assert.False(ACCOUNT.HasEvents());

		ACCOUNT.AddResults("SCENE-04", 1, 10, 60f);
		Assert.True(ACCOUNT.HasEvents());
		AccountEvent e = ACCOUNT.GetEvent("EVENT_LEVELUP2");
		Assert.Equal(2f, e.val);
		Assert.Equal(RecordLocalization.getStringLoc("EVENT_LEVELUP").getString(), e.message);
		Assert.NotEqual("EVENT_LEVELUP", e.message);
	}

	[Fact]
	public void ANewPlayerHasNoLotAndStarsInTheSwampArenaOpenItsLot()
	{
		TestWorld.Reset();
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
			{
				RecordFighter fighter = FIGHTERS.GetRecordFighter(id);
				Assert.NotNull(fighter);
				Assert.False(fighter.getName() == id, id + " has no name");
			}
			RecordTower tower = TOWERS.GetRecordTower(arena.tower_id);
			Assert.True(tower.stats.healthMax > 0 && tower.radius > 0, arena.tower_id);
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
				Assert.NotEqual(weapong.id + ":about", weapong.getDescription());
				Assert.Equal(arena.id, SHOP.GetLotItem(weapong.id).require_arena);
			}
		}
	}

	[Fact]
	public void MapsAreWrittenAsPlainXmlAndReadBack()
	{
		TestWorld.Reset();
		MethodInfo load = typeof(MAPS).GetMethod("load", BindingFlags.Instance | BindingFlags.NonPublic);
		load.Invoke(new MAPS(), null);
		string file = SavePath("0-maps.xml");
		string xml = File.ReadAllText(file);
		new XmlDocument().Load(file);

		File.WriteAllText(file, xml.Replace("scene-arena-73", "scene-arena-99"));
		MAPS maps = new MAPS();
		load.Invoke(maps, null);
		Assert.Equal("scene-arena-99", maps.getArena("SCENE-03").visual);
		Assert.Equal("SWAMP", maps.getArena("SCENE-03").getAward(3).item_id);
	}
}
