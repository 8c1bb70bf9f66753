/*
 * Checks the menu flow after boot: the data lists and seeded progress, saved progress surviving a
 * restart on a file, the main menu's animation, links and quit popup, the character carousel, and
 * where Back leads from each screen. GameTest's constructor has already booted with seed 1 and run
 * one second, so each test starts on MAINMENU.
 */
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void BootFillsTheListsSeedsProgressOnceShowsTheMenuAndRequestsAds()
	{
		GameManager game = GameManager.instance;
		// Sizes of the six item lists, in the order clothes, hair, character, baby clothes,
		// nipples and world tour characters.
		Assert.Equal(new[] { 4, 4, 4, 5, 5, 4 }, new[] { game.mommyCareClothesDataList.Count, game.mommyCareHairDataList.Count,
			game.mommyCareCharacterDataList.Count, game.babyClothesDataList.Count, game.babyNipplesDataList.Count, game.worldTourCharacterDataList.Count });
		Assert.Equal("BabyDressUp/Nipples/nipple5", ((BaseItem)game.babyNipplesDataList[4]).getInGameImageName());
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedCharacters"));
		// A fresh boot seeds one unlocked character and level 1 for each of the three characters.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { Level(0), Level(1), Level(2) });
		Assert.Equal("MAINMENU", Boot.Screen);
		Assert.True(Heard("ad interstitial loaded interstitial-id") && ShowAdmobMethods.interstitial.IsLoaded());
		Assert.True(Heard("ad rewarded video loaded rewarded-video-id") && RewardBasedVideoAd.Instance.IsLoaded());

		// GetTempFileName creates the file, so it is deleted to let the first Boot.Start find no
		// saved progress.
		string file = Path.GetTempFileName();
		File.Delete(file);
		Boot.Start(file);
		Host.Run(0.5f);
		// The level set between the two boots must survive the second boot: character 1 keeps 4
		// while the other two keep their seeded 1.
		PlayerPrefs.SetInt("UnlockedLevelsCharacter2", 4);
		Boot.Start(file);
		Host.Run(0.5f);
		File.Delete(file);
		Assert.Equal(new[] { 1, 4, 1 }, new[] { Level(0), Level(1), Level(2) });
	}

	[Fact]
	public void MainMenuAnimatesOpensLinksAndAsksBeforeQuitting()
	{
		Assert.True(Part("titleLightning").activeSelf);
		float before = Part("playButton").transform.eulerAngles.z;
		Wait(0.5f);
		// The play button's z angle changes within half a second, showing it is being rotated.
		Assert.NotEqual(before, Part("playButton").transform.eulerAngles.z);

		Tap("moreFunButton");
		Tap("privacyPolicyButton");
		Assert.True(Heard("link https://play.google.com/store/apps/developer?id=Example+Studio"));
		Assert.True(Heard("link https://privacy.example/privacy-policy/"));

		Transform popup = Part("quitPopup").transform;
		// On the main menu, Back keeps the screen, scales the quit popup to one and shows a Quit
		// interstitial; No shrinks the popup to zero at once.
		Host.Back();
		Wait(1f);
		Assert.True(popup.localScale == Vector3.one);
		Assert.True(Heard("ad chartboost interstitial at Quit"));
		Tap("quitNoButton");
		Assert.True(popup.localScale == Vector3.zero);
		// Clearing the log lets the second check prove the ad is shown again on each opening and
		// that quit is recorded only after Yes.
		Host.Log.Clear();
		Host.Back();
		Wait(1f);
		Assert.True(popup.localScale == Vector3.one && Heard("ad chartboost interstitial at Quit"));
		Assert.False(Heard("quit"));
		Tap("quitYesButton");
		Assert.True(Heard("quit"));
	}

	[Fact]
	public void CharacterSelectionTakesOnlyTheFrontCard()
	{
		Tap("playButton");
		Assert.Equal("CHARACTERSELECTION", Boot.Screen);
		Vector3 prompt = Part("selecteionText").transform.localScale;
		Wait(0.4f);
		Assert.True(Heard("ad chartboost interstitial at Main"));
		Assert.True(prompt != Part("selecteionText").transform.localScale);

		// Only the front card answers a tap: character1 is refused at first, and after one swipe
		// character3 is in front while character0 is refused.
		Assert.False(Tap("character1"));
		Host.Swipe(true);
		Wait(0.5f);
		Assert.False(Tap("character0"));
		Assert.True(Tap("character3"));
		Assert.Equal(3, GameManager.instance.characterSelected);
		Assert.Equal("MOMMYCARE", Boot.Screen);
	}

	[Fact]
	public void SwipesMoveEveryCardOneSlotAndWrapAround()
	{
		Tap("playButton");
		Wait(0.5f);
		// Swipe(false) moves the front from card 0 to card 1; another false gives 2, then three
		// trues give 1, 0 and 3, wrapping past the first card.
		Host.Swipe(false);
		Wait(0.5f);
		Assert.True(Part("character1").GetComponent<UnityEngine.UI.Button>().enabled);
		Host.Swipe(false);
		Host.Swipe(true);
		Host.Swipe(true);
		Host.Swipe(true);
		Wait(0.5f);
		Assert.True(Tap("character3"));
	}

	[Fact]
	public void BackShowsTheScreenTheTableNamesButNotWhilePaused()
	{
		// Each pair is a screen and the screen Back leads to from it; WORLDTOUR goes back to
		// CHARACTERSELECTION rather than BABYDRESSUP.
		var table = new[] { (GameScene.CHARACTERSELECTION, GameScene.MAINMENU), (GameScene.MOMMYCARE, GameScene.CHARACTERSELECTION),
			(GameScene.MOMMYCHECKUP, GameScene.MOMMYCARE), (GameScene.SURGERY, GameScene.MOMMYCHECKUP), (GameScene.BABYCARE, GameScene.SURGERY),
			(GameScene.BABYDRESSUP, GameScene.BABYCARE), (GameScene.WORLDTOUR, GameScene.CHARACTERSELECTION) };
		foreach (var (from, to) in table)
		{
			NavigationManager.instance.ReplaceScene(from);
			Wait(0.5f);
			// While isGamePaused is set, Back leaves the screen unchanged.
			GameManager.instance.isGamePaused = true;
			Host.Back();
			Assert.Equal(from.ToString(), Boot.Screen);
			GameManager.instance.isGamePaused = false;
			Host.Back();
			Assert.Equal(to.ToString(), Boot.Screen);
		}
		// MAINMENU is kept out of the table because Back there stays on the menu and opens the
		// quit popup.
		NavigationManager.instance.ReplaceScene(GameScene.MAINMENU);
		Wait(0.5f);
		Host.Back();
		Wait(1f);
		Assert.Equal("MAINMENU", Boot.Screen);
		Assert.True(Part("quitPopup").transform.localScale == Vector3.one);
	}
}
