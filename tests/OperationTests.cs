using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The surgery and baby care screens, walked as a player would from the start's scene.</summary>
public class OperationTests : GameTest
{
	/// <summary>A live part of the running screen, shown or not.</summary>
	static GameObject Any(string name)
	{
		GameObject part = Engine.Objects().FirstOrDefault(go => go.name == name);
		Assert.True(part != null, "no part named " + name);
		return part;
	}

	static bool Shown(string name) => Any(name).activeInHierarchy;

	static float Alpha(string name) => Any(name).GetComponent<Image>().color.a;

	static float Fill(string name) => Any(name).GetComponent<Image>().fillAmount;

	static string SpriteOf(string name) => Any(name).GetComponent<Image>().sprite?.name;

	static bool ColliderOn(string name) => Any(name).GetComponent<BoxCollider2D>().enabled;

	static bool ListenerOn(string name) => Any(name).GetComponent<ApplicatorListener>().enabled;

	static bool At(string part, string point) => Any(part).transform.position == Any(point).transform.position;

	static int Count(string what) => Host.Log.Count(w => w == what);

	[Fact]
	public void Surgery_from_the_marker_to_baby_care()
	{
		Open(GameScene.SURGERY, 1, 3);
		Wait(0.5f);
		Assert.True(At("tray", "trayEndPoint"));

		// Marker: the first stroke lands on the point; the second, a second later, draws both lines.
		Assert.True(Drag("marker", "markerPoint"));
		Assert.Equal(GameUtils.MARKER_MODE_SECONDDRAG, GameManager.instance.markerMod);
		Assert.True(At("marker", "markerEndPoint1"));
		Assert.False(Drag("marker", "markerPoint"));
		Wait(1f);
		Assert.True(Drag("marker", "markerPoint"));
		Assert.False(ListenerOn("marker"));
		Wait(1.5f);
		Assert.Equal(1f, Fill("markerLine1"));
		Assert.True(Fill("markerLine2") < 1f);
		Wait(1f);
		Assert.Equal(1f, Fill("markerLine2"));
		Assert.True(Heard("sound sparkle"));
		Assert.False(Shown("sterilizeEquipment"));
		Wait(1f);
		Assert.False(Shown("marker"));
		Assert.True(Shown("sterilizeEquipment"));
		Assert.True(At("tray", "trayEndPoint"));

		// Tongs: pick up the cotton, wet it, rub the belly until it is wet.
		Assert.False(ColliderOn("liquid"));
		Assert.True(Drag("tongs", "cotton"));
		Assert.False(Shown("cotton"));
		Assert.True(Shown("heldCotton"));
		Assert.True(ColliderOn("liquid"));
		Assert.True(Drag("tongs", "liquid"));
		Assert.True(Heard("sound dipSound"));
		Assert.Equal("wetCotton", SpriteOf("heldCotton"));
		Assert.True(ColliderOn("wetBelly"));
		Assert.True(Drag("tongs", "wetBelly", 201));
		Assert.True(Heard("play rubbing"));
		Assert.True(Heard("stop rubbing"));
		Assert.Equal(1f, Alpha("wetBelly"));
		Assert.Equal(1f, Fill("progressBarFillValue"), 3);
		Assert.False(ListenerOn("tongs"));
		Wait(1.6f);
		Assert.False(Shown("sterilizeEquipment"));
		Assert.True(Shown("scalpel"));
		Assert.True(At("tray", "trayEndPoint"));
		Assert.True(Shown("wetBelly"));
		Wait(1.6f);
		Assert.False(Shown("wetBelly"));

		// Scalpel: three cuts in turn, each opening the next; then the vacuum comes.
		Assert.True(Drag("scalpel", "cut2"));
		Assert.Equal(0f, Alpha("cut2"));
		for (int i = 1; i <= 3; i++)
		{
			Assert.True(ColliderOn("cut" + i));
			Assert.True(Drag("scalpel", "cut" + i));
			Assert.Equal(1f, Alpha("cut" + i));
			Assert.False(ColliderOn("cut" + i));
			if (i < 3)
				Assert.True(ColliderOn("cut" + (i + 1)));
		}
		Assert.Equal(3, Count("sound ouch"));
		Assert.False(Shown("markerLine1"));
		Assert.False(Shown("markerLine2"));
		Wait(2.5f);
		Assert.False(Shown("scalpel"));
		Assert.True(Shown("vacuum"));
		Assert.True(At("tray", "trayEndPoint"));

		// Vacuum: the six blood drops the cuts let out; then the wound tools come.
		for (int i = 1; i <= 6; i++)
		{
			Assert.Equal(Vector3.one, Any("bloodDrop" + i).transform.localScale);
			Assert.True(Drag("vacuum", "bloodDrop" + i));
			Assert.False(ColliderOn("bloodDrop" + i));
		}
		Assert.Equal(6, Count("sound sucking"));
		Assert.False(ListenerOn("vacuum"));
		Wait(2f);
		Assert.False(Shown("vacuum"));
		Assert.True(Shown("woundOpeningTools"));

		// Wound tools: both onto their points, and the wound opens; then the oars come.
		Assert.True(Drag("woundOpeningToolUp", "woundOpenToolUpPoint"));
		Wait(1f);
		Assert.False(Shown("wound"));
		Assert.True(Drag("woundOpeningToolDown", "woundOpenToolDownPoint"));
		Wait(0.6f);
		Assert.True(Shown("wound"));
		Wait(1f);
		Assert.Equal("woundOpeningSprites3", SpriteOf("woundAnimationImage"));
		Wait(2.5f);
		Assert.False(Shown("cuts"));
		Assert.False(Shown("woundOpeningTools"));
		Assert.True(Shown("oars"));
		Assert.True(At("tray", "trayEndPoint"));

		// Oars: both onto their points; the belly zooms in, the operation room shows, the light goes
		// off with the cheer and the level goes up.
		Assert.True(Drag("oarLeft", "oarLeftPoint"));
		Wait(3f);
		Assert.Equal(3, Count("sound sparkle"));
		Assert.False(At("woundEdgeLeft", "oarLeftEndPoint2"));
		Assert.True(Drag("oarRight", "oarRightPoint"));
		Wait(2f);
		Assert.True(At("woundEdgeLeft", "oarLeftEndPoint2"));
		Assert.True(At("woundEdgeRight", "oarRightEndPoint2"));
		Assert.Equal(3, Count("sound sparkle"));
		Wait(2.6f);
		Assert.Equal(4, Count("sound sparkle"));
		Assert.Equal(new Vector3(1.6f, 1.6f, 1.6f), Any("background").transform.localScale);
		Assert.True(At("background", "backgroundMovePoint"));
		Wait(2.3f);
		Assert.True(Shown("operationTheatre"));
		Assert.True(Shown("light"));
		Assert.False(Tap("next"));
		Assert.False(Heard("sound wow"));
		Assert.Equal(3, Level(1));
		Wait(2.1f);
		Assert.False(Shown("light"));
		Assert.True(Heard("sound wow"));
		Assert.Equal(4, Level(1));

		// Next: baby care on top a second later.
		Assert.True(Tap("next"));
		Assert.False(Shown("next"));
		Wait(0.9f);
		Assert.Equal("SURGERY", Boot.Screen);
		Wait(0.2f);
		Assert.Equal("BABYCARE", Boot.Screen);
	}

	[Fact]
	public void Baby_care_from_the_scissors_to_dress_up()
	{
		Open(GameScene.BABYCARE, 2, 4);
		Assert.True(Heard("ad chartboost interstitial at Mid"));
		Assert.True(Heard("play babyCry"));
		Wait(0.2f);
		Assert.True(At("tray", "trayEndPoint"));

		// Scissors: each onto its vein point cuts, and the next comes half a second later.
		for (int i = 1; i <= 3; i++)
		{
			Assert.True(Shown("veinPoint" + i));
			if (i < 3)
			{
				Assert.False(Shown("veinPoint" + (i + 1)));
				Assert.False(Drag("scissor" + (i + 1), "veinPoint" + i));
			}
			Assert.True(Drag("scissor" + i, "veinPoint" + i));
			Assert.False(Shown("veinPoint" + i));
			Wait(0.6f);
			Assert.Equal(i, Count("sound scissor"));
			Assert.Equal("scissorSprites" + (i - 1), SpriteOf("scissor" + i));
			Assert.True(At("scissor" + i, "scissorEndPoint" + i));
			Wait(0.5f);
		}
		// After the third, the crying stops, the baby's lips change and the wound closes.
		Assert.True(Heard("stop babyCry"));
		Assert.Equal("lipsSprites1", SpriteOf("mouth"));
		Assert.False(Shown("stitches"));
		Wait(3.7f);
		Assert.Equal("woundCloseSprites3", SpriteOf("wound"));
		Assert.False(Shown("wound"));
		Assert.True(Shown("stitches"));
		Assert.False(Shown("scissorSet"));
		Assert.True(Shown("stitcherSet"));
		Assert.True(At("tray", "trayEndPoint"));

		// Stitches: the stitcher onto the four points, each taking it only after the one before.
		for (int i = 1; i <= 4; i++)
		{
			Assert.True(ColliderOn("stitchPoint" + i));
			Assert.True(Drag("stitcher", "stitchPoint" + i));
			Assert.Equal(i, Count("sound ouch"));
			Assert.Equal("stitchingSprites" + (i - 1), SpriteOf("stitches"));
			Assert.False(ColliderOn("stitchPoint" + i));
			if (i < 4)
			{
				Assert.False(ColliderOn("stitchPoint" + (i + 1)));
				Assert.True(Drag("stitcher", "stitchPoint" + (i + 1)));
				Assert.Equal(i, Count("sound ouch"));
				Wait(1.3f);
				Assert.True(ColliderOn("stitchPoint" + (i + 1)));
			}
		}
		Wait(1.3f);
		Assert.False(ListenerOn("stitcher"));
		Assert.False(Shown("blood"));
		Wait(1f);

		// The germ scene: the blood drop and the bandage point, the baby crying again.
		Assert.True(Shown("blood"));
		Assert.True(Shown("bandagePoint"));
		Assert.False(Shown("veins"));
		Assert.False(Shown("surgeryBackground"));
		Assert.Equal("lipsSprites0", SpriteOf("mouth"));
		Assert.Equal(2, Count("play babyCry"));

		// The blood drop: the scope zooms in to the germs, which can't be hit before.
		Assert.False(Tap("germ1"));
		Assert.False(Tap("germBackground"));
		Assert.True(Tap("blood"));
		Assert.False(Shown("bandagePoint"));
		Assert.False(Tap("blood"));
		Wait(4.8f);
		Assert.True(At("scope", "scopeEndPoint"));
		Assert.Equal(new Vector3(2f, 2f, 2f), Any("scope").transform.localScale);
		Assert.Equal(Vector3.one, Any("germBackground").transform.localScale);
		Assert.Equal(2, Count("stop babyCry"));
		Assert.True(At("progressBar", "progressBarEndPoint"));

		// A tap beside the germs flashes the laser and nothing else.
		Assert.True(Tap("germBackground"));
		Assert.Equal(1f, Alpha("laser"));
		Assert.Equal(1f, Alpha("laserBeam"));
		Assert.Equal(0f, Fill("progressBarFillValue"));
		Assert.Equal(0, Count("sound laser"));
		Wait(0.2f);
		Assert.Equal(0f, Alpha("laser"));
		Assert.Equal(0f, Alpha("laserBeam"));

		// Each germ tap fills the bar one step; a second tap on a hit germ does nothing.
		for (int i = 1; i <= 15; i++)
		{
			GameObject germ = Part("germ" + i);
			Assert.True(Host.Tap(germ));
			Assert.Equal(i, Count("sound laser"));
			Assert.True(Any("germHit" + i).activeSelf);
			Assert.Equal(i < 15 ? 0.066f * i : 1f, Fill("progressBarFillValue"), 3);
			Assert.False(Host.Tap(germ));
			Assert.Equal(i < 15 ? 0.066f * i : 1f, Fill("progressBarFillValue"), 3);
			Wait(0.2f);
		}
		Assert.False(Shown("scope"));
		Assert.False(Shown("eyes"));
		Assert.False(Shown("blood"));
		Assert.True(Shown("bandagePoint"));
		Assert.True(Shown("bandageSet"));
		Assert.False(Shown("stitcherSet"));
		Wait(0.7f);
		Assert.Equal(Vector3.zero, Any("germBackground").transform.localScale);
		Assert.True(At("tray", "trayEndPoint"));
		Assert.True(At("progressBar", "progressBarStartPoint"));

		// The bandage onto the cut: the baby smiles, the level goes up, next shows.
		Assert.False(Shown("next"));
		Assert.Equal(4, Level(2));
		Assert.True(Drag("bandage", "bandagePoint"));
		Assert.True(Heard("sound babySmile"));
		Assert.Equal("lipsSprites2", SpriteOf("mouth"));
		Assert.False(Shown("bandagePoint"));
		Assert.Equal(5, Level(2));

		// Next: baby dress-up on top a second later.
		Assert.True(Tap("next"));
		Assert.False(Shown("next"));
		Wait(0.9f);
		Assert.Equal("BABYCARE", Boot.Screen);
		Wait(0.1f);
		Assert.Equal("BABYDRESSUP", Boot.Screen);
	}

	/// <summary>The surgery's gestures alone, from the screen just opened to the light going off.</summary>
	static void WalkSurgery()
	{
		Wait(0.5f);
		Drag("marker", "markerPoint");
		Wait(1f);
		Drag("marker", "markerPoint");
		Wait(3.5f);
		Drag("tongs", "cotton");
		Drag("tongs", "liquid");
		Drag("tongs", "wetBelly", 201);
		Wait(1.6f);
		for (int i = 1; i <= 3; i++)
			Drag("scalpel", "cut" + i);
		Wait(2.5f);
		for (int i = 1; i <= 6; i++)
			Drag("vacuum", "bloodDrop" + i);
		Wait(2f);
		Drag("woundOpeningToolUp", "woundOpenToolUpPoint");
		Wait(1f);
		Drag("woundOpeningToolDown", "woundOpenToolDownPoint");
		Wait(4f);
		Drag("oarLeft", "oarLeftPoint");
		Wait(1f);
		Drag("oarRight", "oarRightPoint");
		Wait(9f);
	}

	/// <summary>Baby care's gestures alone, from the screen just opened to the bandage.</summary>
	static void WalkBabyCare()
	{
		Wait(0.2f);
		for (int i = 1; i <= 3; i++)
		{
			Drag("scissor" + i, "veinPoint" + i);
			Wait(1.1f);
		}
		Wait(3.7f);
		for (int i = 1; i <= 4; i++)
		{
			Drag("stitcher", "stitchPoint" + i);
			Wait(1.3f);
		}
		Wait(1.3f);
		Tap("blood");
		Wait(4.8f);
		for (int i = 1; i <= 15; i++)
			Tap("germ" + i);
		Wait(0.9f);
		Drag("bandage", "bandagePoint");
	}

	[Theory]
	[InlineData(GameScene.SURGERY, 2, 5, 5)]
	[InlineData(GameScene.BABYCARE, 1, 6, 6)]
	public void The_end_of_a_screen_leaves_a_character_further_on_alone(GameScene scene, int character, int level, int after)
	{
		Open(scene, character, level);
		if (scene == GameScene.SURGERY)
		{
			WalkSurgery();
			Assert.True(Heard("sound wow"));
		}
		else
		{
			WalkBabyCare();
			Assert.True(Shown("next"));
		}
		Assert.Equal(after, Level(character));
	}

	[Fact]
	public void A_marker_stroke_that_misses_the_point_goes_back_and_waits_for_the_first_stroke()
	{
		Open(GameScene.SURGERY, 0, 3);
		Wait(0.5f);
		Assert.True(Drag("marker", "belly"));
		Assert.False(Shown("indicator"));
		Assert.True(At("marker", "markerStartPoint"));
		Assert.Equal(90f, Any("marker").transform.eulerAngles.z);
		Assert.Equal(GameUtils.MARKER_MODE_FIRSTDRAG, GameManager.instance.markerMod);
		Assert.Equal(0f, Fill("markerLine1"));

		// The stroke that lands still counts as the first.
		Assert.True(Drag("marker", "markerPoint"));
		Assert.Equal(GameUtils.MARKER_MODE_SECONDDRAG, GameManager.instance.markerMod);
		Assert.Equal(0f, Fill("markerLine1"));
	}

	[Fact]
	public void The_tongs_need_the_cotton_before_the_liquid_and_a_rub_left_off_goes_on_where_it_stopped()
	{
		Open(GameScene.SURGERY, 0, 3);
		Wait(0.5f);
		Drag("marker", "markerPoint");
		Wait(1f);
		Drag("marker", "markerPoint");
		Wait(3.5f);

		// The liquid takes nothing before the cotton is held.
		Assert.True(Drag("tongs", "liquid"));
		Assert.False(Heard("sound dipSound"));
		Assert.False(ColliderOn("wetBelly"));
		Wait(0.5f);
		Assert.True(At("progressBar", "progressBarEndPoint"));
		Assert.True(Drag("tongs", "cotton"));
		Assert.True(Drag("tongs", "liquid"));
		Assert.True(Heard("sound dipSound"));

		// Half a rub: the rubbing stops with the drag, the belly is half wet and the tongs stay.
		Assert.True(Drag("tongs", "wetBelly", 100));
		Assert.Equal(1, Count("play rubbing"));
		Assert.Equal(1, Count("stop rubbing"));
		Assert.Equal(0.5f, Alpha("wetBelly"), 3);
		Assert.Equal(0.5f, Fill("progressBarFillValue"), 3);
		Assert.True(ListenerOn("tongs"));
		Assert.True(At("tongs", "tongsStartPoint"));
		Wait(2f);
		Assert.False(Shown("scalpel"));

		// The rest of the rub finishes it.
		Assert.True(Drag("tongs", "wetBelly", 101));
		Assert.Equal(1f, Alpha("wetBelly"));
		Wait(1.6f);
		Assert.True(Shown("scalpel"));
	}
}
