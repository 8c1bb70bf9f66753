using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Layout;

public static partial class Screens
{
	/// <summary>
	/// The surgery: the tray brings the marker, the sterilising set (liquid, cotton, tongs), the
	/// scalpel, the vacuum, the wound tools and the oars in turn; the belly holds the points they go
	/// onto; the operation theatre ends it with the light, the cheer and next.
	/// </summary>
	public static GameObject Surgery()
	{
		SurgeryView view = Parts.Screen<SurgeryView>("Surgery", ("woundOpeningSprites", 4));
		GameObject root = view.gameObject;

		// The tray waits off screen and slides in; the points are where tools go and come back to.
		TrayAndBar(view.tray, view.trayStartPoint, view.trayEndPoint, view.progressBar, view.progressBarStartPoint, view.progressBarEndPoint, view.progressBarFillValue);

		// The background holds the mother's belly, with everything drawn or placed on it, the hands
		// and the baby that come in after the zoom.
		GameObject belly = Parts.Part("belly", view.background);
		Under(view.background, view.hands, view.baby, view.handsEndPoint.gameObject, view.babyEndPoint.gameObject);

		// Wetted by rubbing the tongs; its collider waits for the wet cotton.
		view.wetBelly.color = new Color(1f, 1f, 1f, 0f);
		Under(belly, view.wetBelly.gameObject);
		Parts.Collider(view.wetBelly.gameObject, false, "WetBelly");

		GameObject markerPoint = Parts.Part("markerPoint", belly);
		Parts.Collider(markerPoint, true, "MarkerPoint");
		view.markerLine1.fillAmount = 0f;
		view.markerLine2.fillAmount = 0f;
		Under(belly, view.markerLine1.gameObject, view.markerLine2.gameObject,
			view.markerEndPoint1.gameObject, view.markerEndPoint2.gameObject, view.markerEndPoint3.gameObject);

		// Three cuts, each a stitch point that shows when cut and lets two blood drops grow; only the
		// first takes the scalpel at first, the listener opens the next.
		Under(belly, view.cuts);
		for (int i = 1; i <= 3; i++)
		{
			GameObject cut = Parts.Part("cut" + i, view.cuts);
			cut.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			Parts.Collider(cut, i == 1, "StitchPoint" + i);
			for (int j = 1; j <= 2; j++)
			{
				GameObject drop = Parts.Part("bloodDrop" + (2 * i - 2 + j), cut);
				drop.transform.localScale = Vector3.zero;
				Parts.Collider(drop, true, "BloodDrop");
			}
		}

		// The opening wound: the animation, then the two edges the oars pull aside.
		GameObject wound = Parts.Part("wound", belly, false);
		Under(wound, view.woundAnimationImage.gameObject);
		Parts.Part("woundEdgeLeft", wound);
		Parts.Part("woundEdgeRight", wound);

		Parts.Collider(Parts.Part("woundOpenToolUpPoint", belly), true, "WoundOpenToolUpColliderPoint");
		Parts.Collider(Parts.Part("woundOpenToolDownPoint", belly), true, "WoundOpenToolDownColliderPoint");
		Parts.Collider(Parts.Part("oarLeftPoint", belly), true, "OarLeftColliderPoint");
		Parts.Collider(Parts.Part("oarRightPoint", belly), true, "OarRightColliderPoint");
		Under(belly, view.woundOpenUpToolEndPoint1.gameObject, view.woundOpenUpToolEndPoint2.gameObject,
			view.woundOpenDownToolEndPoint1.gameObject, view.woundOpenDownToolEndPoint2.gameObject,
			view.oarLeftEndPoint1.gameObject, view.oarLeftEndPoint2.gameObject,
			view.oarRightEndPoint1.gameObject, view.oarRightEndPoint2.gameObject);

		// The tray's sets, one shown at a time.
		Under(view.tray, view.marker, view.markerStartPoint.gameObject);
		ApplicatorListener marker = Parts.Listener(view.marker, "Marker", true);
		marker.onExitCollider = Parts.Calls(view, "OnBeginDragOfMarker");
		marker.onStayingCollider = Parts.Calls(view, "OnEndDragOfMarker");
		marker.onEnterCollider = Parts.Calls(view, "OnCollisionOfMarkerWithBelly");

		// The sterilising set: child 0 is the liquid, which takes the tongs only once they hold the cotton.
		view.sterilizeEquipment.SetActive(false);
		Under(view.tray, view.sterilizeEquipment);
		GameObject liquid = Parts.Part("liquid", view.sterilizeEquipment);
		Parts.Collider(liquid, false, "Liquid");
		Under(view.sterilizeEquipment, view.cotton, view.tongs, view.tongsStartPoint.gameObject);
		Parts.Collider(view.cotton, true, "Cotton");
		Parts.Part("heldCotton", view.tongs, false);
		ApplicatorListener tongs = Parts.Listener(view.tongs, "Tongs", true);
		tongs.onExitCollider = Parts.Calls(view, "OnBeginDragOfTongs");
		tongs.onEndDrag = Parts.Calls(view, "OnEndDragOfTongs");
		tongs.onBeginDrag = Parts.Calls(view, "OnCollisionOfTongsWithCotton");
		tongs.onEnterCollider = Parts.Calls(view, "OnCollisionOfTongsWithLiquid");
		tongs.onStayingCollider = Parts.Calls(view, "OnCollisionOfTongsWithBelly");

		view.scalpel.SetActive(false);
		Under(view.tray, view.scalpel, view.scalpelStartPoint.gameObject);
		Parts.Listener(view.scalpel, "Scalpel", true).onEnterCollider = Parts.Calls(view, "OnCollisionOfScalpelWithBelly");

		view.vacuum.SetActive(false);
		Under(view.tray, view.vacuum, view.vacuumStartPoint.gameObject);
		Parts.Listener(view.vacuum, "Vacuum", true).onEnterCollider = Parts.Calls(view, "OnCollisionOfVacuumWithBlood");

		// The wound tools and the oars each come as a pair under a holder the view shows and hides.
		GameObject woundTools = Parts.Part("woundOpeningTools", view.tray, false);
		Under(woundTools, view.woundOpeningToolUp, view.woundOpeningToolDown,
			view.woundOpenUpToolStartPoint.gameObject, view.woundOpenDownToolStartPoint.gameObject);
		Parts.Listener(view.woundOpeningToolUp, "WoundOpenToolUp", true).onEnterCollider = Parts.Calls(view, "OnCollisionWoundOpenToolUpWithBelly");
		Parts.Listener(view.woundOpeningToolDown, "WoundOpenToolDown", true).onEnterCollider = Parts.Calls(view, "OnCollisionWoundOpenToolDownWithBelly");

		GameObject oars = Parts.Part("oars", view.tray, false);
		Under(oars, view.oarLeft, view.oarRight, view.oarLeftStartPoint.gameObject, view.oarRightStartPoint.gameObject);
		Parts.Listener(view.oarLeft, "OarLeft", true).onEnterCollider = Parts.Calls(view, "OnCollisionOarLeftWithBelly");
		Parts.Listener(view.oarRight, "OarRight", true).onEnterCollider = Parts.Calls(view, "OnCollisionOarRightWithBelly");

		// Shown while the marker's first stroke is dragged.
		view.indicator.SetActive(false);

		// The operation room: child 0 is the light, child 1 the cheer that pops in with next as its child 1.
		view.operationTheatre.SetActive(false);
		Parts.Part("light", view.operationTheatre);
		GameObject cheer = Parts.Part("cheer", view.operationTheatre);
		cheer.transform.localScale = Vector3.zero;
		Parts.Part("doctor", cheer);
		Parts.Button(Parts.Part("next", cheer), view, "OnNextButtonClicked");

		// The view goes straight past its splash screen, so it stays hidden.
		view.splashScreen.SetActive(false);
		Spread(view);
		// Each tool waits on its start point.
		view.marker.transform.localPosition = view.markerStartPoint.localPosition;
		view.tongs.transform.localPosition = view.tongsStartPoint.localPosition;
		view.scalpel.transform.localPosition = view.scalpelStartPoint.localPosition;
		view.vacuum.transform.localPosition = view.vacuumStartPoint.localPosition;
		view.woundOpeningToolUp.transform.localPosition = view.woundOpenUpToolStartPoint.localPosition;
		view.woundOpeningToolDown.transform.localPosition = view.woundOpenDownToolStartPoint.localPosition;
		view.oarLeft.transform.localPosition = view.oarLeftStartPoint.localPosition;
		view.oarRight.transform.localPosition = view.oarRightStartPoint.localPosition;
		return root;
	}

	/// <summary>
	/// Baby care: the tray brings three scissors, then the stitcher, then the bandage (its children 0
	/// to 2); the belly shows the wound (child 0), then the stitches (child 1); the scope zooms into
	/// the germs, each tapped with the laser.
	/// </summary>
	public static GameObject BabyCare()
	{
		BabyCareView view = Parts.Screen<BabyCareView>("BabyCare",
			("scissors", 3), ("veinPoints", 3), ("germs", 15), ("scissorEndPoints", 3), ("germPoints", 8),
			("scissorSprites", 3), ("woundCloseSprites", 4), ("stitchingSprites", 4), ("lipsSprites", 3),
			("stitchingColliders", 4));
		GameObject root = view.gameObject;

		TrayAndBar(view.tray, view.trayStartPoint, view.trayEndPoint, view.progressBar, view.progressBarStartPoint, view.progressBarEndPoint, view.progressBarFillValue);

		// The belly: child 0 the open wound, child 1 the stitches that show once it closes, then the
		// four stitch points, of which only the first takes the stitcher at first.
		Under(view.belly, view.wound);
		Parts.Part("stitches", view.belly, false);
		for (int i = 0; i < 4; i++)
		{
			GameObject point = view.stitchingColliders[i].gameObject;
			point.name = "stitchPoint" + (i + 1);
			point.tag = "StitchPoint" + (i + 1);
			view.stitchingColliders[i].enabled = i == 0;
			Under(view.belly, point);
		}

		// The three vein points, shown one at a time, under one holder the germ scene hides.
		GameObject veins = Parts.Part("veins", root);
		for (int i = 0; i < 3; i++)
		{
			GameObject vein = view.veinPoints[i];
			vein.name = "veinPoint" + (i + 1);
			vein.SetActive(false);
			Under(veins, vein);
			Parts.Collider(vein, true, "ScissorPoint");
			view.scissorEndPoints[i].gameObject.name = "scissorEndPoint" + (i + 1);
		}

		// The tray: child 0 the scissors, child 1 the stitcher, child 2 the bandage.
		GameObject scissorSet = Parts.Part("scissorSet", view.tray);
		for (int i = 0; i < 3; i++)
		{
			GameObject scissor = view.scissors[i];
			scissor.name = "scissor" + (i + 1);
			Under(scissorSet, scissor);
			Parts.Listener(scissor, "Scissor", false).onEnterCollider = Parts.Calls(view, "OnCollisionOfScissorWithVein", i);
		}
		GameObject stitcherSet = Parts.Part("stitcherSet", view.tray, false);
		Under(stitcherSet, view.stitcher, view.stitcherStartPoint.gameObject);
		Parts.Part("needle", view.stitcher);
		Parts.Listener(view.stitcher, "Stitcher", true).onEnterCollider = Parts.Calls(view, "OnCollisionOfStitcherWithWound");
		GameObject bandageSet = Parts.Part("bandageSet", view.tray, false);
		Under(bandageSet, view.bandage);
		Parts.Listener(view.bandage, "Bandage", true).onEnterCollider = Parts.Calls(view, "OnCollisionOfBandageWithCut");

		// Where the bandage goes, and the blood drop that opens the germ scene: both shown later.
		view.bandagePoint.SetActive(false);
		Parts.Collider(view.bandagePoint, true, "BandagePoint");
		view.blood.SetActive(false);
		Parts.Button(view.blood, view, "OnBloodDropClicked");

		// The germ view pops up from nothing; a tap on it beside the germs fires the laser only.
		view.germBackground.transform.localScale = Vector3.zero;
		Parts.Button(view.germBackground, view, "OnGermBackgroundClicked");
		for (int i = 0; i < 15; i++)
		{
			GameObject germ = view.germs[i];
			germ.name = "germ" + (i + 1);
			Under(view.germBackground, germ);
			Parts.Button(germ, view, "OnGermClicked", i);
			Parts.Part("germHit" + (i + 1), germ, false);
		}
		for (int i = 0; i < 8; i++)
		{
			view.germPoints[i].gameObject.name = "germPoint" + (i + 1);
			Under(view.germBackground, view.germPoints[i].gameObject);
		}

		// The laser and its beam are clear until a shot.
		view.laser.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
		Parts.Part("laserBeam", view.laser).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

		view.next.SetActive(false);
		Parts.Button(view.next, view, "OnNextButtonClicked");

		// The view goes straight past its splash screen, so it stays hidden.
		view.splashScreen.SetActive(false);
		Spread(view);
		view.stitcher.transform.localPosition = view.stitcherStartPoint.localPosition;
		return root;
	}
}

/// <summary>How this file lays its parts out.</summary>
file static class Layout
{
	/// <summary>Puts parts under a parent, in order, keeping their local placement.</summary>
	public static void Under(GameObject parent, params GameObject[] parts)
	{
		foreach (GameObject part in parts)
			part.transform.SetParent(parent.transform, false);
	}

	/// <summary>The tray off screen below and the empty progress bar off screen left, each with the points it slides between.</summary>
	public static void TrayAndBar(GameObject tray, RectTransform trayStart, RectTransform trayEnd, GameObject bar, RectTransform barStart, RectTransform barEnd, Image fill)
	{
		trayStart.gameObject.At(0f, -700f);
		trayEnd.gameObject.At(0f, -400f);
		tray.At(0f, -700f);
		barStart.gameObject.At(-700f, 300f);
		barEnd.gameObject.At(-400f, 300f);
		bar.At(-700f, 300f);
		fill.fillAmount = 0f;
		Under(bar, fill.gameObject);
	}

	/// <summary>Sets every point of the view that is still at its parent's place apart from the others, so moves show.</summary>
	public static void Spread(MonoBehaviour view)
	{
		int k = 0;
		foreach (FieldInfo f in view.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			object value = f.GetValue(view);
			IEnumerable points = value is RectTransform ? new[] { value } : value as IEnumerable<RectTransform>;
			if (points == null)
				continue;
			foreach (RectTransform point in points)
				if (point.localPosition == Vector3.zero)
				{
					k++;
					point.localPosition = new Vector3(40f * (k % 9) - 160f, 30f * (k / 9) - 60f, 0f);
				}
		}
	}
}
