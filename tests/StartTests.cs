/*
 * Runs the start program end to end and drives the arena's weapon buttons. Play clears the engine
 * and statics, then calls Program.Run with "1" and a save folder, and reads taps from the given
 * reader. The first test runs the program twice in one folder, so the second run finds the stars,
 * coins and best count that the first run saved. The other tests boot through TestWorld.Reset and
 * drive taps and frames directly.
 */
using System.IO;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class StartTests
{
	/// <summary>
	/// Walks up from the test's base directory one parent at a time, so the sample is found
	/// wherever the test binaries are built.
	/// </summary>
	static string Sample()
	{
		DirectoryInfo dir = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);
		while (!File.Exists(Path.Combine(dir.FullName, "example", "arena1.txt")))
			dir = dir.Parent;
		return Path.Combine(dir.FullName, "example", "arena1.txt");
	}

	static int Play(string folder, TextReader moves)
	{
		// Only Fresh here, not Reset: Program.Run boots with the folder it is given.
		TestWorld.Fresh();
		return Program.Run(new[] { "1", folder }, moves);
	}

	static MenuArenaWin Results()
	{
		MenuArenaWin[] menus = Object.FindObjectsOfType(typeof(MenuArenaWin)) as MenuArenaWin[];
		Assert.NotEmpty(menus);
		return menus[0];
	}

	[Fact]
	public void ArenaPlayedWithTapsSavesItsStarsAndAnIdleRunEndsWhenTheHomeFalls()
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-start-" + System.Guid.NewGuid().ToString("N"));
		Assert.Equal(0, Play(folder, File.OpenText(Sample())));
		Assert.Equal(3u, ACCOUNT.GetStars("SCENE-01"));
		int coins = ACCOUNT.getMoney().ingame;
		Assert.True(coins > 0);
		// The results menu's text as the first run shows it. The second run must show the same
		// text as its best count.
		string kills = Program.Shown(Results(), "count");

		// An empty reader gives no taps, so the arena runs unattended until the home falls.
		Assert.Equal(0, Play(folder, new StringReader("")));
		Assert.True(Time.time < 90f, "the home fell before three stars");
		Assert.Equal(kills.Replace("count", "best-count"), Program.Shown(Results(), "best-count"));
		Assert.Equal(3u, ACCOUNT.GetStars("SCENE-01"));
		// Losing the idle run leaves the three saved stars and the coin count unchanged.
		Assert.Equal(coins, ACCOUNT.getMoney().ingame);
	}

	[Fact]
	public void WeaponButtonSelectsItsWeaponWhichATapOnTheFieldDropsAndCountsDown()
	{
		TestWorld.Reset();
		ACCOUNT.AddWeapongCount(WEAPONGS.MINE, 2);
		TestWorld.Arena(1);
		TestWorld.Tap(384, 112);
		TestWorld.Tap(584, 82);
		TestWorld.Frames(40);
		TestWorld.TapWorld(0, 0);
		// One field tap drops one mine, so the count goes from 2 to 1.
		Assert.Equal(1u, ACCOUNT.GetWeapongCount(WEAPONGS.MINE));

		TestWorld.Frames(40);
		TestWorld.Tap(584, 82);
		TestWorld.Frames(2);
		Assert.Equal(1u, ACCOUNT.GetWeapongCount(WEAPONGS.MINE));
		Assert.Equal("1", ObjBase.findWithNameDeep(GameObject.Find("weapong-MINE"), "txt-count").GetComponent<ObjectText>().getText());
	}

	[Fact]
	public void SwampBoughtInAnArenaThatStartedByItselfIsSelectedAndDropped()
	{
		TestWorld.Reset();
		ACCOUNT.AddMoney(new Money() { ingame = 20 });
		TestWorld.Arena(1);
		TestWorld.Frames(15);
		TestWorld.Tap(64, 157);
		TestWorld.Frames(15);
		TestWorld.Tap(384, 342);
		TestWorld.Frames(40);
		Assert.Equal(1u, ACCOUNT.GetWeapongCount(WEAPONGS.SWAMP));
		// After the purchase the test expects the add button to be hidden.
		Assert.False(ObjBase.findWithNameDeep(GameObject.Find("weapong-SWAMP"), "button-add").activeSelf);

		// TapWorld(0, 40) is screen (384, 552).
		TestWorld.TapWorld(0, 40);
		Assert.Equal(0u, ACCOUNT.GetWeapongCount(WEAPONGS.SWAMP));
	}
}
