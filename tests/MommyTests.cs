/*
 * Tests the mother's two screens: MommyCare, where eight requested foods are fed and the mother is
 * weighed, and MommyCheckUp, where ten tools are used in order before surgery. Feed and Weigh are
 * steps shared by both MommyCare tests, and Unlocked checks the tick and lock state after each
 * checkup tool. The pair test reopens MommyCare repeatedly to see which member of each cherry and
 * strawberry pair is asked first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MommyTests : GameTest
{
	/// <summary>
	/// The eight foods MommyCare asks for, each named by its sprite; the two cherries and the two
	/// strawberries form pairs that Feed requires to be asked one straight after the other.
	/// </summary>
	static readonly string[] Foods = { "apple", "banana", "cherry2", "cherry3", "strawberry4", "strawberry5", "orangeJuice", "strawberryJuice" };

	/// <summary>
	/// The null-conditional gives null for a part with no sprite rather than throwing.
	/// </summary>
	static string Sprite(GameObject part) => part.GetComponent<Image>().sprite?.name;

	static T View<T>() where T : MonoBehaviour => UnityEngine.Object.FindObjectOfType<T>();

	/// <summary>Answers the eight requests with the food chosen for each asked one; returns the order asked.</summary>
	static List<string> Feed(MommyCareView view, Func<string, string> choose)
	{
		List<string> asked = new List<string>();
		for (int n = 0; n < 8; n++)
		{
			string food = Sprite(view.thinking);
			asked.Add(food);
			// A wrong food must be refused first: apple is offered for every request except apple
			// itself, where banana is.
			Assert.False(Drag(food == "apple" ? "banana" : "apple", "mouth"));
			// Marks the log position so that the eating or drinking sound and the compliment are
			// looked for only in this round.
			int heard = Host.Log.Count;
			Assert.True(Drag(choose(food), "mouth"));
			Wait(3.5f);
			Assert.NotNull(Host.Find("sparkle(Clone)"));
			Assert.Contains(food.EndsWith("Juice") ? "sound drink" : "sound eating", Host.Log.Skip(heard));
			// Exactly one of the three compliments is heard for each food.
			Assert.Single(Host.Log.Skip(heard), s => s is "sound delicious" or "sound sweet" or "sound yummy");
			Wait(0.5f);
		}
		// Equal sorted lists show each of the eight foods was asked exactly once; the index checks
		// then require each pair to sit next to each other in the order asked.
		Assert.Equal(Foods.OrderBy(f => f), asked.OrderBy(f => f));
		Assert.Equal(1, Math.Abs(asked.IndexOf("cherry2") - asked.IndexOf("cherry3")));
		Assert.Equal(1, Math.Abs(asked.IndexOf("strawberry4") - asked.IndexOf("strawberry5")));
		Assert.False(view.thinking.activeSelf);
		return asked;
	}

	/// <summary>Shows the mother on the weighing background, drags her onto the scale and waits for the popup.</summary>
	static void Weigh(MommyCareView view, int character)
	{
		Assert.True(Tap("nextBackgroundButton"));
		Assert.True(view.weightBackground.activeSelf);
		Assert.Equal("character" + (character + 1), Sprite(view.characterWeightBackground));
		Assert.True(Drag("characterWeightBackground", "weightScale"));
		// After 3.6 s the scale's first child sits at -62 degrees of z; the further 4.5 s let the
		// popup reach full size.
		Wait(3.6f);
		Assert.Equal(-62f, view.weightScale.transform.GetChild(0).eulerAngles.z);
		Wait(4.5f);
		Assert.Equal(Vector3.one, view.weightPopUp.transform.localScale);
		Assert.True(Heard("sound wow"));
	}

	[Fact]
	public void MommyCareFeedsAndWeighsTheChosenMother()
	{
		Tap("playButton");
		Wait(1f);
		// Two swipes bring character2 to the front, moving the cards from 0 to 1 to 2.
		Host.Swipe(false);
		Host.Swipe(false);
		Wait(1f);
		Assert.True(Tap("character2"));
		Assert.Equal("MOMMYCARE", Boot.Screen);
		Wait(0.5f);
		MommyCareView view = View<MommyCareView>();
		// Character index 2 wears cloth3 and hair3, names that count from one.
		Assert.Equal("cloth3", view.clothes.sprite.name);
		Assert.Equal("hair3", view.hair.sprite.name);
		// The black overlay is still shown half a second in and gone two seconds in.
		Assert.True(view.blackScreen.gameObject.activeSelf);
		Wait(1.5f);
		Assert.False(view.blackScreen.gameObject.activeSelf);
		Assert.True(Tap("splashNextButton"));
		Assert.False(view.splashScreen.activeSelf);

		Feed(view, food => food);
		// Feeding alone leaves the level at 1; weighing raises it to 2, and character 0's level
		// stays untouched.
		Assert.Equal(1, Level(2));
		Weigh(view, 2);
		Assert.Equal(2, Level(2));
		Assert.Equal(1, Level(0));

		Assert.True(Tap("nextSceneButton"));
		Assert.False(view.nextSceneButton.activeSelf);
		Wait(1f);
		Assert.Equal("MOMMYCHECKUP", Boot.Screen);
	}

	/// <summary>
	/// The pair rule from either end of each pair (the screen is reopened until each end has come first three times),
	/// either food of a pair answering its request, an overlay already transparent going at once, and a mother already
	/// further on keeping her level.
	/// </summary>
	[Fact]
	public void MommyCarePairsAndReplay()
	{
		// partner[i] is the other food of Foods[i]'s pair; apple, banana and the juices map to
		// themselves.
		string[] partner = { "apple", "banana", "cherry3", "cherry2", "strawberry5", "strawberry4", "orangeJuice", "strawberryJuice" };
		List<string> firsts = new List<string>();
		MommyCareView view = null;
		// The color is set on the view NavigationManager keeps for MommyCare before any Open, so
		// the screens opened in the loop start from it.
		NavigationManager.instance.mommyCare.GetComponent<MommyCareView>().blackScreen.color = new Color(0f, 0f, 0f, 0f);
		// Runs until cherry2, cherry3, strawberry4 and strawberry5 (Foods items 2 to 5) have each
		// been asked first at least three times, with thirty runs as the cap.
		for (int run = 0; Foods.Skip(2).Take(4).Any(f => firsts.Count(x => x == f) < 3); run++)
		{
			Assert.True(run < 30, "a pair was always asked from the same end");
			// Each run opens character 0 at level 4, so after weighing the level must stay 4
			// instead of being set to 2.
			Open(GameScene.MOMMYCARE, 0, 4);
			Wait(0.5f);
			view = View<MommyCareView>();
			Assert.False(view.blackScreen.gameObject.activeSelf);
			// Every request is answered with the other food of its pair, proving either member is
			// accepted.
			List<string> asked = Feed(view, food => partner[Array.IndexOf(Foods, food)]);
			firsts.Add(asked.First(f => f.StartsWith("cherry")));
			firsts.Add(asked.First(f => f.StartsWith("strawberry") && !f.EndsWith("Juice")));
		}
		// Only the last opened view is weighed.
		Weigh(view, 0);
		Assert.Equal(4, Level(0));
	}

	/// <summary>The next tool is unlocked and the finished one has its tick.</summary>
	static void Unlocked(MommyCheckUpView view, int done, int next)
	{
		Assert.True(view.toolsTicks[done].activeSelf, "tick " + done);
		// Tool 4 counts as unlocked through its Button, every other tool through its
		// ApplicatorListener.
		Behaviour b = next == 4 ? view.tools[4].GetComponent<Button>() : view.tools[next].GetComponent<ApplicatorListener>();
		Assert.True(b.enabled, view.tools[next].name + " locked");
	}

	[Fact]
	public void MommyCheckUpWalksEveryToolToSurgery()
	{
		Open(GameScene.MOMMYCHECKUP, 1, 2);
		MommyCheckUpView view = View<MommyCheckUpView>();
		Assert.True(Heard("ad chartboost interstitial at Mid"));
		Assert.Equal("hair2", view.hair.sprite.name);
		Wait(0.5f);
		Assert.False(view.blackScreen.gameObject.activeSelf);
		Assert.True(Tap("splashNextButton"));
		Assert.False(view.splashScreen.activeSelf);

		Assert.True(Drag("mask", "mouth"));
		Wait(1.2f);
		// The nebulizer button carries an iTween while it waits to be tapped, and none once the
		// treatment is over.
		Assert.NotNull(view.nebulizerButton.GetComponent<iTween>());
		Assert.True(Tap("nebulizerButton"));
		Assert.True(Heard("sound nebulizer"));
		Wait(2f);
		// Two seconds in, the fill lies between 0.1 and 0.9, so the bar grows over time rather
		// than at once.
		Assert.InRange(view.progressBarFillAmount.fillAmount, 0.1f, 0.9f);
		Wait(3.5f);
		Assert.Null(view.nebulizerButton.GetComponent<iTween>());
		Unlocked(view, 0, 1);

		// 100 rub frames wipe away the sweat within a second.
		Assert.True(Drag("tissue", "sweat", 100));
		Wait(1f);
		Assert.False(view.sweat.activeSelf);
		Unlocked(view, 1, 2);

		Assert.True(Drag("stethoscope", "heartPoint"));
		Assert.True(view.heart.activeSelf);
		Assert.True(Heard("play heartBeat"));
		Wait(3.8f);
		// The stethoscope's tick is still off at 3.8 s, and by 4.5 s the heartbeat has stopped and
		// the tick is set.
		Assert.False(view.toolsTicks[2].activeSelf);
		Wait(0.7f);
		Assert.True(Heard("stop heartBeat"));
		Unlocked(view, 2, 3);

		Assert.True(Drag("thermometer", "mouth"));
		Wait(3.5f);
		Assert.True(Heard("sound thermometer"));
		Assert.Equal("thermometerSprites2", Sprite(view.thermometerGauge));
		Unlocked(view, 3, 4);

		Assert.True(Tap("injectionButton"));
		Assert.True(view.injectionBackground.activeSelf);
		Wait(1.6f);
		Assert.True(Drag("injection", "injectionMedicine"));
		Assert.True(Tap("injection"));
		Wait(3f);
		Assert.False(view.injectionMedicine.activeSelf);
		Assert.True(Drag("injection", "armCollider"));
		Assert.True(Heard("sound ouch"));
		Wait(5.5f);
		Assert.False(view.injectionBackground.activeSelf);
		Assert.True(view.tools[9].activeInHierarchy);
		Unlocked(view, 4, 5);

		Assert.True(Drag("spray", "creamDrop", 250));
		Wait(1f);
		Unlocked(view, 5, 6);
		Assert.True(Drag("cream", "creamDrop"));
		Wait(1.5f);
		// Tick 6 follows the cream drop; spreading for 100 frames grows the drop to at least full
		// scale, hides the spreader and unlocks tool 7.
		Assert.True(view.toolsTicks[6].activeSelf);
		Assert.True(Drag("creamSpread", "creamDrop", 100));
		Assert.True(view.creamDrop.transform.localScale.x >= 1f);
		Assert.False(view.creamSpread.activeSelf);
		Assert.True(view.tools[7].GetComponent<ApplicatorListener>().enabled);
		Assert.True(Drag("ultrasound", "creamDrop", 10));
		Assert.True(view.ultraSoundMonitor.transform.GetChild(0).GetChild(0).gameObject.activeSelf);
		Assert.True(Drag("cotton", "creamDrop", 250));
		Wait(1f);
		Assert.Equal(0f, view.creamDrop.color.a);
		Assert.True(view.toolsTicks[7].activeSelf);
		// After the cotton, tick 8 must be set and tool 9's listener enabled.
		Unlocked(view, 8, 9);

		Assert.True(Drag("ecg", "ecgPoint"));
		Assert.True(Heard("sound ecgSound"));
		// Eight readings 0.6 s apart, parsed from the monitor's text, must differ at least once
		// and stay within 90 to 94.
		HashSet<int> readings = new HashSet<int>();
		for (int i = 0; i < 8; i++)
		{
			Wait(0.6f);
			readings.Add(int.Parse(view.ecgMonitor.transform.GetChild(0).GetChild(1).GetComponent<Text>().text));
		}
		Assert.True(readings.Count > 1 && readings.All(r => r >= 90 && r <= 94));
		// next appears only after the ninth 0.6 s wait, 5.4 s after the ECG drag.
		Assert.False(view.next.activeSelf);
		Wait(0.6f);
		Assert.True(view.next.activeSelf);
		Assert.True(view.toolsTicks[9].activeSelf);

		Assert.True(Tap("next"));
		// Tapping next raises character 1's level from 2 to 3; the surgery screen follows between
		// 6.9 and 7.0 s later.
		Assert.Equal(3, Level(1));
		Assert.True(view.operationBackground.activeSelf);
		Assert.True(Heard("play operationSceneSound"));
		Wait(2f);
		Assert.True(view.operationBackground.transform.GetChild(0).gameObject.activeSelf);
		Wait(4.9f);
		Assert.Equal("MOMMYCHECKUP", Boot.Screen);
		Wait(0.1f);
		Assert.Equal("SURGERY", Boot.Screen);
	}
}
