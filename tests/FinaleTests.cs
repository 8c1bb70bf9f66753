/*
 * Plays the last two screens end to end: BabyDressUp from the mask and nebulizer through the
 * injection, rubbing, clothes and pacifier into WorldTour, then WorldTour's background taps,
 * cheers, sparkles and buttons. Each test opens its screen through Open with a chosen character
 * and level, then drives it with taps, drags and waits on the host's clock. It checks the
 * resulting positions, sprites, sounds, saved level and screen names.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FinaleTests : GameTest
{
	/// <summary>
	/// Looks only at log entries written after index from, so a sound heard on an earlier tap
	/// cannot satisfy the check.
	/// </summary>
	static bool HeardSince(int from, string what) => Host.Log.Skip(from).Contains(what);

	/// <summary>
	/// Compares world positions with ==, so it holds once the part's move has ended on the point.
	/// </summary>
	static bool At(GameObject part, RectTransform point) => part.transform.position == point.position;

	[Fact]
	public void BabyDressUpIsTreatedAndDressed()
	{
		Open(GameScene.BABYDRESSUP, 1, 5);
		BabyDressUpView view = Object.FindObjectOfType<BabyDressUpView>();
		Assert.True(Heard("ad chartboost interstitial at Mid") && Heard("play babyDressUp") && Heard("play babyCry"));
		// Dragging the mask before it has moved in fails; after 0.7 s it rests at maskEndPoint and
		// the same drag succeeds.
		Assert.False(Drag("mask", "lips"));
		Wait(0.7f);
		Assert.True(At(view.mask, view.maskEndPoint));
		Assert.True(Drag("mask", "lips"));
		Assert.True(At(view.mask, view.maskFixPoint));

		Wait(1.6f);
		Assert.True(Tap("nebulizerButton"));
		// Five seconds of treatment fill the bar to exactly 1, by which time the lips show the
		// smile sprite and the crying loop has stopped.
		Wait(5f);
		Assert.Equal(1f, view.progressBarFillAmount.fillAmount);
		Assert.Same(view.lipsSmile, view.lips.sprite);
		Assert.True(Heard("sound babySmile") && Heard("stop babyCry"));
		Wait(1f);
		Assert.True(At(view.tray, view.trayEndPoint));

		// The injection cannot be tapped until it has been dragged onto the medicine.
		Assert.False(Tap("injection"));
		Assert.True(Drag("injection", "injectionMedicine"));
		Assert.True(Tap("injection"));
		Wait(3.5f);
		Assert.False(view.injectionMedicine.activeSelf);
		Assert.True(view.indicator.activeSelf);
		Assert.True(Drag("injection", "baby"));
		Assert.Same(view.lipsSad, view.lips.sprite);
		Wait(5.5f);
		Assert.True(view.cloth.activeInHierarchy && At(view.tray, view.trayEndPoint));

		// 300 rub frames over the dust fade its alpha to zero and stop the rubbing loop.
		Assert.True(Drag("cloth", "dust", 300));
		Assert.Equal(0f, view.dust.color.a);
		Assert.True(Heard("stop rubbing"));
		Wait(3f);
		Assert.True(At(view.grids.transform.GetChild(0).gameObject, view.gridEndPoint));

		Assert.True(Tap("clothes2"));
		Assert.Equal("cloth3", view.clothBaby.GetComponent<Image>().sprite.name);
		Assert.True(view.clothBaby.activeSelf && !view.baby.activeSelf);
		Assert.True(Tap("clothNextButton"));
		Wait(1.1f);
		Assert.True(At(view.grids.transform.GetChild(1).gameObject, view.gridEndPoint));
		Assert.True(Tap("pacifier3"));
		Assert.Equal("nipple4", view.nipple.GetComponent<Image>().sprite.name);
		// Choosing a pacifier raises character 1's level from 5 to 6 before the next button is
		// pressed.
		Assert.Equal(6, Level(1));
		Assert.True(Tap("nippleNextButton"));
		// The screen changes between 0.9 and 1.1 seconds after the tap, so the first check still
		// sees BABYDRESSUP.
		Wait(0.9f);
		Assert.Equal("BABYDRESSUP", Boot.Screen);
		Wait(0.2f);
		Assert.Equal("WORLDTOUR", Boot.Screen);
	}

	[Fact]
	public void WorldTourCheersAndCyclesBackgrounds()
	{
		// Character index 2 shows the sprite character3, because the sprite names count from one.
		Open(GameScene.WORLDTOUR, 2, 6);
		LastSceneView view = Object.FindObjectOfType<LastSceneView>();
		Assert.Equal("character3", view.character.sprite.name);
		Assert.True(view.blackScreen.color.a < 1f);
		Wait(0.5f);
		Assert.False(view.blackScreen.gameObject.activeSelf);

		// Eleven taps step through the ten backgrounds and wrap: on the eleventh tap, i = 10,
		// bgImages[0] is shown again.
		for (int i = 0; i < 11; i++)
		{
			int from = Host.Log.Count;
			Assert.True(Tap("bg"));
			Assert.Same(view.bgImages[i % 10], view.bg.sprite);
			string cheer = Part("amazingText(Clone)").GetComponent<Image>().sprite.name;
			Assert.True(HeardSince(from, "sound " + cheer.ToLowerInvariant()), cheer);
			// A second tap straight after the first does not advance the background, and
			// buttonClick appears exactly once among the entries since from.
			if (i == 0)
			{
				Tap("bg");
				Assert.Same(view.bgImages[0], view.bg.sprite);
				Assert.Single(Host.Log.Skip(from), "sound buttonClick");
			}
			// Sparkle clones are counted before the wait, so the later check proves exactly one
			// new sparkle per tap.
			int sparkles = Engine.Objects().Count(o => o.name == "sparkle(Clone)");
			Wait(0.3f);
			Assert.True(HeardSince(from, "sound sparkle"));
			Assert.Equal(sparkles + 1, Engine.Objects().Count(o => o.name == "sparkle(Clone)"));
			Wait(0.3f);
		}

		int before = Host.Log.Count;
		Assert.True(Tap("rateUsButton"));
		Assert.True(HeardSince(before, "sound buttonClick"));
		Assert.True(Tap("moreGamesButton"));
		// Only the link prefix is checked, not the address more games opens.
		Assert.Contains(Host.Log.Skip(before), e => e.StartsWith("link "));
		Assert.True(Tap("homeButton"));
		// Home leads to character selection, not to the main menu.
		Wait(0.1f);
		Assert.Equal("CHARACTERSELECTION", Boot.Screen);
	}
}
