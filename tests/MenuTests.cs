/*
 * Tests the selection menu, each test starting from a fresh host, some after setting PlayerPrefs
 * and reloading to act as a returning player. Covered are the welcome run with characters arriving
 * one by one, a stored won toy and muting, the return clip with its single rating request, ads
 * taking turns, each button's path through the loading scene, the back key, and one audio manager
 * outliving scene changes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void FirstStartWelcomesAndBringsTheCharactersInOneByOne()
	{
		// Clicking a game before the intro ends is refused and prints a line ending in blocked.
		Assert.EndsWith("blocked", Do("click Toys").Trim());
		Assert.Equal("Welcome", Playing("Menu"));
		Assert.Equal("RedBunnyWin", SpriteOf("WonToy"));
		Do("wait 1.9");
		Assert.Empty(Active("Character"));
		Do("wait 0.2");
		// The waits add up to 1.9 s, 2.1 s, 6.9 s and 7.1 s, so the first character arrives
		// between 1.9 and 2.1 s and the second between 6.9 and 7.1 s.
		Assert.Equal(new[] { "Character1" }, Active("Character"));
		Assert.Equal("character1In", Playing("Character1"));
		Do("wait 4.8");
		Assert.Single(Active("Character"));
		Do("wait 0.2");
		Assert.Equal(new[] { "Character1", "Character2" }, Active("Character"));
		Do("wait 5");
		Assert.Equal(3, Active("Character").Length);
		// Ninety 0.04 s steps span 3.6 s, long enough to see the Eyes1 sprite both shown and
		// hidden.
		bool[] drawn = Enumerable.Range(0, 90).Select(i => { Do("wait 0.04"); return Get<UISprite>("Eyes1").enabled; }).ToArray();
		Assert.Contains(true, drawn);
		Assert.Contains(false, drawn);
		Assert.DoesNotContain("ad:", Output);
	}

	[Fact]
	public void WonToyAndMutedSettingsApply()
	{
		PlayerPrefs.SetString("wontoy", "GoldenCarWin");
		PlayerPrefs.SetInt("muted", 1);
		Load(LevelLoaderConstants.SELECTION);
		Assert.Equal("GoldenCarWin", SpriteOf("WonToy"));
		string played = Do("wait 4", "click Billing", "wait 0.5", "drag NoteTEN SlotFIVE", "wait 1");
		Assert.Contains("scene billing", played);
		Assert.DoesNotContain("\u266a", played);
	}

	[Fact]
	public void ReturnPlaysTheGameClipAndAsksForARating()
	{
		PlayerPrefs.SetString(LevelLoaderConstants.LASTLEVELLOADED, LevelLoaderConstants.COFFEE);
		Load(LevelLoaderConstants.SELECTION);
		Assert.Equal(LevelLoaderConstants.COFFEE, Playing("Menu"));
		Do("wait 0.1");
		Assert.Equal(new[] { "character1Stay", "character2Stay", "character3Stay" }, new[] { 1, 2, 3 }.Select(i => Playing("Character" + i)));
		Do("wait 1.8");
		Assert.False(Find("RatePanel").activeSelf);
		Do("wait 0.2");
		Assert.True(Find("RatePanel").activeSelf);
		Assert.DoesNotContain("ad:", Do("wait 2"));
	}

	[Fact]
	public void RatingIsAskedOnceThenAdsTakeTurnsAndWrapRound()
	{
		PlayerPrefs.SetString(LevelLoaderConstants.LASTLEVELLOADED, LevelLoaderConstants.TOYS);
		Load(LevelLoaderConstants.SELECTION);
		// This first return uses up the rating request, so each of the four reloads after it must
		// show an ad, in a cycle of three that starts over.
		Do("wait 3");
		string[] ads = Enumerable.Range(0, 4).Select(i =>
		{
			Load(LevelLoaderConstants.SELECTION);
			// No ad is printed in the first 0.9 s of a return; the next 2.2 s collect the one that
			// is.
			Assert.DoesNotContain("ad:", Do("wait 0.9"));
			string shown = Do("wait 0.2", "wait 2");
			Assert.False(Find("RatePanel").activeSelf);
			return shown.Trim();
		}).ToArray();
		Assert.Equal(new[] { "ad: Chartboost", "ad: AdMob", "ad: StartApp", "ad: Chartboost" }, ads);
	}

	[Fact]
	public void EachButtonReachesItsGameThroughTheLoadingScene()
	{
		string[][] games = {
			new[] { "Vegetables", "vegetables" }, new[] { "Beauty", "beauty" }, new[] { "Toys", "toys" },
			new[] { "ToyPrizes", "toysprizes" }, new[] { "Cake", "cake" }, new[] { "IceCream", "icecream" },
			new[] { "Coffee", "coffee" }, new[] { "Merchandise", "merchandise" }, new[] { "Weight", "weight" } };
		foreach (string[] game in games)
		{
			// Restarts the host for each button, since every click leaves the menu.
			Program.Start();
			Assert.Contains("scene loading\nscene " + game[1] + "\n", Do("wait 3.1", "click " + game[0], "wait 0.1"));
			Assert.Equal(game[1], PlayerPrefs.GetString(LevelLoaderConstants.LEVELTOLOAD));
			Assert.Equal(game[1], PlayerPrefs.GetString(LevelLoaderConstants.LASTLEVELLOADED));
		}
		Program.Start();
		Assert.EndsWith("\nscene billing", Do("wait 3.1", "click Billing").Trim());
		Assert.Equal("billing", PlayerPrefs.GetString(LevelLoaderConstants.LASTLEVELLOADED));
	}

	[Fact]
	public void BackKeyQuitsAndForgetsTheLastLevel()
	{
		PlayerPrefs.SetString(LevelLoaderConstants.LASTLEVELLOADED, LevelLoaderConstants.CAKE);
		Load(LevelLoaderConstants.SELECTION);
		Assert.EndsWith("quit", Do("back").Trim());
		Assert.True(Engine.Quitted);
		Assert.Equal(LevelLoaderConstants.NON, PlayerPrefs.GetString(LevelLoaderConstants.LASTLEVELLOADED));
	}

	[Fact]
	public void OneAudioManagerLivesAcrossScenes()
	{
		AudioManager first = AudioManager.Instance;
		Do("wait 3.1", "click Toys", "wait 0.1");
		Assert.Same(first, AudioManager.Instance);
		Assert.Single(Active("AudioManager"));
		Assert.Contains("\u266a letsDoThisClip", Do("wait 2"));
	}
}
