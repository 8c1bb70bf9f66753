/*
 * Runs the surgery minigame as a chain of timed stages. The tray slides in carrying one tool, the
 * player drags it, and the drag and collision handlers track progress. When a stage ends, the tray
 * slides out and an iTween oncomplete or an Invoke activates the next tool. The stages run in
 * order: marker lines, tongs and cotton wetting the belly, scalpel cuts, vacuum, wound-opening
 * tools, oars, a zoom into the operation theatre, and a level unlock. Shared progress lives in
 * GameManager.instance (markerMod, colliderNumber, characterSelected). Invoke and iTween callbacks
 * find methods by name, so renaming a method breaks its call without a compile error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SurgeryView : MonoBehaviour {

	/// <summary>
	/// Frames that PlayAnimations shows in list order, 0.25 s apart; the list length sets how long
	/// the wound-opening sequence runs before the oars stage starts.
	/// </summary>
	public List<Sprite> woundOpeningSprites;
	/// <summary>
	/// Put into the tongs' first child image once the tongs touch the liquid.
	/// </summary>
	public Sprite wetCotton;

	/// <summary>
	/// Its alpha rises while the tongs rub it, it anchors every sparkle effect, and its
	/// BoxCollider2D is enabled only after the cotton is dipped.
	/// </summary>
	public Image wetBelly;
	public Image markerLine1;
	public Image markerLine2;
	public Image woundAnimationImage;
	/// <summary>
	/// Grows by the same 0.005 step as wetBelly's alpha, so the bar tracks how far the rubbing has
	/// got.
	/// </summary>
	public Image progressBarFillValue;

	public GameObject marker;
	public GameObject tray;
	public GameObject cotton;
	public GameObject tongs;
	public GameObject sterilizeEquipment;
	public GameObject scalpel;
	public GameObject progressBar;
	/// <summary>
	/// Each child has an Image that becomes opaque when cut, two children that scale in, and a
	/// BoxCollider2D; the cut stage counts disabled colliders to decide when it is done.
	/// </summary>
	public GameObject cuts;
	public GameObject vacuum;
	public GameObject woundOpeningToolUp;
	public GameObject woundOpeningToolDown;
	public GameObject oarLeft;
	public GameObject oarRight;
	public GameObject hands;
	public GameObject baby;
	public GameObject background;
	public GameObject operationTheatre;
	public GameObject indicator;
	public GameObject splashScreen;

	/// <summary>
	/// MoveAction reads only the world x and y of these points, either as tween targets or as reset
	/// positions.
	/// </summary>
	public RectTransform trayStartPoint;
	public RectTransform trayEndPoint;
	public RectTransform markerStartPoint;
	public RectTransform markerEndPoint1;
	public RectTransform markerEndPoint2;
	public RectTransform markerEndPoint3;
	public RectTransform tongsStartPoint;
	public RectTransform scalpelStartPoint;
	public RectTransform vacuumStartPoint;
	public RectTransform progressBarStartPoint;
	public RectTransform progressBarEndPoint;
	public RectTransform woundOpenUpToolStartPoint;
	public RectTransform woundOpenUpToolEndPoint1;
	public RectTransform woundOpenUpToolEndPoint2;
	public RectTransform woundOpenDownToolStartPoint;
	public RectTransform woundOpenDownToolEndPoint1;
	public RectTransform woundOpenDownToolEndPoint2;
	public RectTransform oarLeftStartPoint;
	public RectTransform oarLeftEndPoint1;
	public RectTransform oarLeftEndPoint2;
	public RectTransform oarRightStartPoint;
	public RectTransform oarRightEndPoint1;
	public RectTransform oarRightEndPoint2;
	public RectTransform backgroundMovePoint;
	public RectTransform babyEndPoint;
	public RectTransform handsEndPoint;


	void Start () {
		// Resetting the marker stage makes a tutorial that was left halfway restart from the first
		// drag.
		GameManager.instance.currentScene = GameUtils.SURGERY_SCENE;

		// This is use when user where in between tutorial nect time whne user opens then tutorial starts from begning
		GameManager.instance.markerMod = GameUtils.MARKER_MODE_FIRSTDRAG;

		// The first stage (tray slide-in) begins 0.1 s after Start.
		Invoke("SetViewContents", 0.1f);
	}


	void Update () {

	}

	void OnDisable()
	{
		// Stops sounds here so that a rubbing loop started by the tongs does not keep playing
		// after this view is disabled.
		SoundManager.instance.StopCurrentSound();

		SoundManager.instance.PlayRubbingLoop(false);
	}

	void SetViewContents()
	{
		OnSplashScreenNextClicked();
	}

	/// <summary>
	/// The object moves to the location's world x and y; z is left out of the hash. The oncomplete
	/// message goes to this component's gameObject, so a callback name must be a method here.
	/// </summary>
	void MoveAction(GameObject obj, RectTransform location, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0.0f, string onCompleteFunction = " ")
	{
		Hashtable hash = new Hashtable();
		hash.Add("x", location.position.x);
		hash.Add("y", location.position.y);
		hash.Add("time", time);
		hash.Add("easetype", actionType);
		hash.Add("looptype", loopType);
		hash.Add("delay", delayTime);
		hash.Add("oncomplete", onCompleteFunction);
		hash.Add("oncompletetarget", this.gameObject);
		iTween.MoveTo(obj, hash);
	}

	/// <summary>
	/// RotateTo turns the object to the absolute z angle given, not by that amount; this is why the
	/// handlers pass fixed angles such as 90 or 0 to reset tools.
	/// </summary>
	void RotateAction(GameObject obj, float amount, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0.0f, string onCompleteFunction = " ")
	{
		Hashtable hash = new Hashtable();
		hash.Add("z", amount);
		hash.Add("time", time);
		hash.Add("easetype", actionType);
		hash.Add("looptype", loopType);
		hash.Add("delay", delayTime);
		hash.Add("oncomplete", onCompleteFunction);
		hash.Add("oncompletetarget", this.gameObject);
		iTween.RotateTo(obj, hash);
	}

	/// <summary>
	/// Scales to a uniform target; OperationTheatreActive also uses it with a 0.001 s duration
	/// purely as a delayed callback.
	/// </summary>
	void ScaleAction(GameObject obj, float amount, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0.0f, string onCompleteFunction = " ")
	{
		Hashtable hash = new Hashtable();
		hash.Add("scale", new Vector3(amount,amount,amount));
		hash.Add("time", time);
		hash.Add("easetype", actionType);
		hash.Add("looptype", loopType);
		hash.Add("delay", delayTime);
		hash.Add("oncomplete", onCompleteFunction);
		hash.Add("oncompletetarget", this.gameObject);
		iTween.ScaleTo(obj, hash);
	}

	/// <summary>
	/// Adds 0.05 to the fill every 0.05 s. Starting from 0, about 19 steps pass (about 1 s) before
	/// the sum reaches 1. The fill is then clamped to 1 and FillLine2 starts, so the two lines draw
	/// one after the other.
	/// </summary>
	void FillLine1()
	{
		if(markerLine1.fillAmount+0.05f<1.0f)
		{
			markerLine1.fillAmount+=0.05f;
			Invoke("FillLine1", 0.05f);
		}
		else
		{
			markerLine1.fillAmount=1.0f;
			FillLine2();
		}
	}

	/// <summary>
	/// Same stepping as FillLine1; once full, it plays the sparkle that marks the end of the marker
	/// lines.
	/// </summary>
	void FillLine2()
	{
		if(markerLine2.fillAmount+0.05f<1.0f)
		{
			markerLine2.fillAmount+=0.05f;
			Invoke("FillLine2", 0.05f);
		}
		else
		{
			SoundManager.instance.PlaySparkleSound();
			ParticleManager.instance.ShowParticle( wetBelly.GetComponent<RectTransform>(), "sparkle");
			markerLine2.fillAmount=1.0f;

		}
	}

	void EnableMarkerApplicatorListener()
	{
		marker.GetComponent<ApplicatorListener> ().enabled = true;
	}

	/// <summary>
	/// Used as the oncomplete of the marker's 2 s stroke; it turns the marker back to 90 degrees
	/// and returns it to its start point.
	/// </summary>
	void ResetMarker()
	{
		RotateAction (marker, 90.0f, 0.3f, iTween.EaseType.linear, iTween.LoopType.none);
		MoveAction (marker, markerStartPoint, 0.3f, iTween.EaseType.easeOutBack, iTween.LoopType.none);
	}

	/// <summary>
	/// Runs after the tray has slid out. It swaps the marker for the sterilizing kit and slides the
	/// tray back in.
	/// </summary>
	void DisableMarker()
	{
		marker.SetActive (false);
		sterilizeEquipment.SetActive (true);
		MoveAction (tray, trayEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none);
	}

	/// <summary>
	/// Every 0.05 s it shrinks the belly overlay by 0.0125 and fades it by 0.025. From alpha 1 it
	/// stops once alpha is no longer above 0.1, after about 36 steps (about 1.8 s). It then forces
	/// alpha to 0 and hides the overlay.
	/// </summary>
	void DisableWetBelly()
	{
		if (wetBelly.color.a - 0.1f > 0.0f) {
			wetBelly.transform.localScale = new Vector3 (wetBelly.transform.localScale.x - 0.0125f, wetBelly.transform.localScale.y - 0.0125f, wetBelly.transform.localScale.z - 0.0125f);
			wetBelly.color = new Vector4 (wetBelly.color.r, wetBelly.color.g, wetBelly.color.b,wetBelly.color.a - 0.025f);
			Invoke ("DisableWetBelly", 0.05f);
		} else {
			wetBelly.color = new Vector4 (wetBelly.color.r, wetBelly.color.g, wetBelly.color.b, 0.0f);
			wetBelly.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Invoked 1 s after rubbing finishes, which is after the tray has left (0.5 s delay plus 0.3 s
	/// move).
	/// </summary>
	void MoveTrayWithScalpel()
	{
		sterilizeEquipment.SetActive (false);
		scalpel.SetActive (true);
		MoveAction (tray, trayEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none);
	}

	void EnableVacuum()
	{
		scalpel.SetActive (false);
		vacuum.SetActive (true);
		MoveAction (tray, trayEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0.5f);
	}

	void EnableWoundOpeningTools()
	{
		vacuum.SetActive (false);
		woundOpeningToolDown.transform.parent.gameObject.SetActive (true);
		MoveAction (tray, trayEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0.5f);
	}

	/// <summary>
	/// Both wound-tool handlers invoke this, but it does anything only when both tools'
	/// ApplicatorListeners are disabled. It then starts the opening frames and drives both tools to
	/// their second points over 1 s.
	/// </summary>
	void MoveWoundOpenTools()
	{
		if (!woundOpeningToolUp.GetComponent<ApplicatorListener> ().enabled && !woundOpeningToolDown.GetComponent<ApplicatorListener>().enabled) {
			SoundManager.instance.PlayToolMoveSound ();
			woundAnimationImage.transform.parent.gameObject.SetActive (true);
			StartCoroutine (PlayAnimations (0, woundOpeningSprites.Count, 0.25f, woundAnimationImage, woundOpeningSprites));

			MoveAction (woundOpeningToolUp, woundOpenUpToolEndPoint2, 1.0f, iTween.EaseType.linear, iTween.LoopType.none);
			MoveAction (woundOpeningToolDown, woundOpenDownToolEndPoint2, 1.0f, iTween.EaseType.linear, iTween.LoopType.none);

		}
	}

	void EnableOars()
	{
		woundOpeningToolDown.transform.parent.gameObject.SetActive (false);
		oarLeft.transform.parent.gameObject.SetActive (true);
		MoveAction (tray, trayEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0.5f);
	}

	/// <summary>
	/// Runs only when both oars' ApplicatorListeners are disabled. Children 1 and 2 of the wound
	/// image's parent follow the oars from 0.2 s. The oars return and rotate at 1.1 s, just after
	/// their 1 s move, the tray leaves at 1.6 s, and the zoom starts at 2.0 s.
	/// </summary>
	void MoveOars()
	{
		if (!oarRight.GetComponent<ApplicatorListener>().enabled && !oarLeft.GetComponent<ApplicatorListener>().enabled) {
			SoundManager.instance.PlayToolMoveSound ();
			MoveAction (woundAnimationImage.transform.parent.GetChild(1).gameObject, oarLeftEndPoint2, 1.0f, iTween.EaseType.linear, iTween.LoopType.none, 0.2f);
			MoveAction (woundAnimationImage.transform.parent.GetChild(2).gameObject, oarRightEndPoint2, 1.0f, iTween.EaseType.linear, iTween.LoopType.none, 0.2f);
			MoveAction (oarLeft, oarLeftEndPoint2, 1.0f, iTween.EaseType.linear, iTween.LoopType.none);
			MoveAction (oarRight, oarRightEndPoint2, 1.0f, iTween.EaseType.linear, iTween.LoopType.none);

			MoveAction (oarLeft, oarLeftStartPoint, 0.3f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 1.1f);
			RotateAction (oarLeft, 50.0f, 0.3f, iTween.EaseType.linear, iTween.LoopType.none, 1.1f);
			MoveAction (oarRight, oarRightStartPoint, 0.3f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 1.1f);
			RotateAction (oarRight, 50.0f, 0.3f, iTween.EaseType.linear, iTween.LoopType.none, 1.1f);
			MoveAction (tray, trayStartPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 1.6f);
			Invoke ("ZoomInBelly", 2.0f);
		}
	}

	/// <summary>
	/// The background scales to 1.6 and moves over 2 s. The hands move from 2 s to 3 s and the baby
	/// from 3 s to 4 s. The theatre appears at 4.3 s, shortly after the baby arrives.
	/// </summary>
	void ZoomInBelly()
	{
		SoundManager.instance.PlaySparkleSound ();
		ParticleManager.instance.ShowParticle( wetBelly.GetComponent<RectTransform>(), "sparkle");
		ScaleAction (background, 1.6f, 2.0f, iTween.EaseType.linear, iTween.LoopType.none);
		MoveAction (background, backgroundMovePoint, 2.0f, iTween.EaseType.linear, iTween.LoopType.none);
		MoveAction (hands, handsEndPoint, 1.0f, iTween.EaseType.linear, iTween.LoopType.none, 2.0f);
		MoveAction (baby, babyEndPoint, 1.0f, iTween.EaseType.linear, iTween.LoopType.none, 3.0f);
		Invoke ("OperationTheatreActive", 4.3f);
	}

	void OperationTheatreActive()
	{
		operationTheatre.SetActive (true);
		// The background is reset to scale 1 and position 0, undoing the zoom so the scene starts
		// unzoomed if shown again.
		background.transform.localScale = Vector3.one;
		background.transform.localPosition = Vector3.zero;
		// Scaling to 1 in 0.001 s after a 2 s delay works only as a timer that calls
		// OperationTheatreLightOff.
		ScaleAction (operationTheatre.transform.GetChild (1).gameObject, 1.0f, 0.001f, iTween.EaseType.linear, iTween.LoopType.none, 2.0f,"OperationTheatreLightOff");
	}

	void OperationTheatreLightOff()
	{

		SoundManager.instance.PlayAmazingVoice (4);
		operationTheatre.transform.GetChild (0).gameObject.SetActive (false);

		// Raises the selected character's unlocked level from 3 to 4 only when it is exactly 3, so
		// a higher stored value is never lowered; other character indexes leave PlayerPrefs
		// unchanged.
		switch (GameManager.instance.characterSelected) {
		case 0:
			if (PlayerPrefs.GetInt ("UnlockedLevelsCharacter1") == 3) {
				PlayerPrefs.SetInt ("UnlockedLevelsCharacter1", 4);
			}
			break;
		case 1:
			if (PlayerPrefs.GetInt ("UnlockedLevelsCharacter2") == 3) {
				PlayerPrefs.SetInt ("UnlockedLevelsCharacter2", 4);
			}
			break;
		case 2:
			if (PlayerPrefs.GetInt ("UnlockedLevelsCharacter3") == 3) {
				PlayerPrefs.SetInt ("UnlockedLevelsCharacter3", 4);
			}
			break;
		}
	}

	void ReplaceScene()
	{
		// Runs 1 s after the next button, which leaves time for the click sound.
		NavigationManager.instance.ReplaceScene (GameScene.BABYCARE);
	}


	/*---------------------------------
	All Events starts from here
	-----------------------------------*/

	public void OnBeginDragOfMarker()
	{
		// On the first drag, the indicator shows and the marker tilts to 110.5 degrees. On the
		// second drag, the player loses control: the lines fill by timer while the marker strokes
		// to endpoint 3 over 2 s. At 2.5 s the tray leaves and then DisableMarker runs.
		switch (GameManager.instance.markerMod) {
			case GameUtils.MARKER_MODE_FIRSTDRAG:
				indicator.SetActive (true);
				marker.transform.eulerAngles = new Vector3 (0.0f, 0.0f, 110.5f);
				break;
			case GameUtils.MARKER_MODE_SECONDDRAG:
				marker.GetComponent<ApplicatorListener> ().enabled=false;
				FillLine1 ();
				MoveAction (marker, markerEndPoint3, 2.0f, iTween.EaseType.linear, iTween.LoopType.none, 0.0f, "ResetMarker");
				MoveAction (tray, trayStartPoint, 0.3f, iTween.EaseType.easeOutBack, iTween.LoopType.none , 2.5f, "DisableMarker");
				break;

		}
	}

	public void OnEndDragOfMarker()
	{
		indicator.SetActive (false);
		// A first-stage drop that did not hit the belly snaps the marker back to its start point.
		if (GameManager.instance.markerMod == GameUtils.MARKER_MODE_FIRSTDRAG) {
			marker.transform.eulerAngles = new Vector3 (0.0f, 0.0f, 90.0f);
			marker.transform.position = markerStartPoint.transform.position;
		}
		if (GameManager.instance.markerMod == GameUtils.MARKER_MODE_SECONDDRAG) {
			marker.transform.position = markerEndPoint1.transform.position;
		}
	}

	/// <summary>
	/// Moves the stage to SecondDrag and parks the marker at endpoint 1.
	/// EnableMarkerApplicatorListener runs 1 s later, so the second drag starts from there.
	/// </summary>
	public void OnCollisionOfMarkerWithBelly()
	{
		indicator.SetActive (false);
		marker.transform.position = markerEndPoint1.transform.position;
		GameManager.instance.markerMod = GameUtils.MARKER_MODE_SECONDDRAG;
		Invoke ("EnableMarkerApplicatorListener", 1.0f);
	}

	public void OnBeginDragOfTongs()
	{
		MoveAction (progressBar, progressBarEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none);
	}




	public void OnCollisionOfTongsWithLiquid()
	{
		// Wetting happens only while cotton is inactive. Enabling the belly collider here means
		// rubbing counts only after the cotton is dipped.
		if (cotton.activeSelf == false) {
			SoundManager.instance.PlayDipSound ();
			tongs.transform.GetChild (0).GetComponent<Image> ().sprite = wetCotton;
			tongs.transform.GetChild (0).GetComponent<Image> ().SetNativeSize ();
			wetBelly.GetComponent<BoxCollider2D> ().enabled = true;
		}
	}

	/// <summary>
	/// Each call adds 0.005 to both alpha and bar. From 0, about 200 calls fill them. Once full,
	/// the tongs are disabled and returned, the tray leaves at 0.5 s and calls DisableWetBelly at
	/// 0.8 s, and the scalpel tray is invoked at 1.0 s.
	/// </summary>
	public void OnCollisionOfTongsWithBelly()
	{
		SoundManager.instance.PlayRubbingLoop (true);
		if (wetBelly.color.a + 0.005f < 1.0f) {
			wetBelly.color = new Vector4 (wetBelly.color.r, wetBelly.color.g, wetBelly.color.b, wetBelly.color.a + 0.005f);
			progressBarFillValue.fillAmount += 0.005f;
		} else {
			SoundManager.instance.PlayRubbingLoop (false);
			SoundManager.instance.PlaySparkleSound ();
			ParticleManager.instance.ShowParticle( wetBelly.GetComponent<RectTransform>(), "sparkle");
			wetBelly.color = new Vector4 (wetBelly.color.r, wetBelly.color.g, wetBelly.color.b, 1.0f);
			progressBarFillValue.fillAmount = 1;
			MoveAction (progressBar, progressBarStartPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none);
			tongs.GetComponent<BoxCollider2D> ().enabled = false;
			tongs.GetComponent<ApplicatorListener> ().enabled = false;
			MoveAction (tongs, tongsStartPoint, 0.3f, iTween.EaseType.easeOutBack, iTween.LoopType.none);
			RotateAction (tongs, 0.0f, 0.3f, iTween.EaseType.linear, iTween.LoopType.none);
			MoveAction (tray, trayStartPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 0.5f, "DisableWetBelly");
			Invoke ("MoveTrayWithScalpel", 1.0f);
		}
	}

	public void OnCollisionOfTongsWithCotton()
	{
		// Enables the collider on the sterilizing kit's first child once the tongs touch the
		// cotton.
		sterilizeEquipment.transform.GetChild (0).GetComponent<BoxCollider2D> ().enabled = true;
	}

	public void OnEndDragOfTongs()
	{
		SoundManager.instance.PlayRubbingLoop (false);
	}

	public void OnCollisionOfScalpelWithBelly()
	{
		SoundManager.instance.PlayOuchSound ();
		int count = 0;
		// GameManager's colliderNumber selects which cut child is made fully opaque and whose two
		// halves scale in.
		cuts.transform.GetChild (GameManager.instance.colliderNumber).GetComponent<Image> ().color= new Vector4(cuts.transform.GetChild (GameManager.instance.colliderNumber).GetComponent<Image> ().color.r,cuts.transform.GetChild (GameManager.instance.colliderNumber).GetComponent<Image> ().color.g,cuts.transform.GetChild (GameManager.instance.colliderNumber).GetComponent<Image> ().color.b,1.0f);
		// Each half scales over a random 0.3 to 1.0 s, so the two halves finish at different
		// times.
		ScaleAction (cuts.transform.GetChild (GameManager.instance.colliderNumber).GetChild (0).gameObject, 1.0f, Random.Range (0.3f, 1.0f), iTween.EaseType.linear, iTween.LoopType.none);
		ScaleAction (cuts.transform.GetChild (GameManager.instance.colliderNumber).GetChild (1).gameObject, 1.0f, Random.Range (0.3f, 1.0f), iTween.EaseType.linear, iTween.LoopType.none);
		// Counts the cut children whose collider is disabled; exactly 3 ends the scalpel stage.
		for (int i = 0; i <cuts.transform.childCount; i++) {
			if (cuts.transform.GetChild (i).GetComponent<BoxCollider2D> ().enabled == false)
				count++;
		}
		if (count == 3) {
			markerLine1.gameObject.SetActive (false);
			markerLine2.gameObject.SetActive (false);
			// Sets colliderNumber back to 0 before the vacuum stage, which waits for it to equal
			// 6.
			GameManager.instance.colliderNumber = 0;
			scalpel.GetComponent<ApplicatorListener> ().enabled=false;
			MoveAction (scalpel, scalpelStartPoint, 0.3f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0.5f);
			RotateAction (scalpel, 90.0f, 0.3f, iTween.EaseType.linear, iTween.LoopType.none, 0.5f);
			MoveAction (tray, trayStartPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 1.0f, "EnableVacuum");
		}

	}

	public void OnCollisionOfVacuumWithBlood()
	{
		SoundManager.instance.PlaySuckingSound ();
		// Only a colliderNumber of exactly 6 ends the vacuum stage; every other value just plays
		// the sucking sound.
		if (GameManager.instance.colliderNumber == 6) {
			SoundManager.instance.PlaySparkleSound();
			ParticleManager.instance.ShowParticle( wetBelly.GetComponent<RectTransform>(), "sparkle");
			vacuum.GetComponent<ApplicatorListener> ().enabled = false;
			MoveAction (vacuum, vacuumStartPoint, 0.3f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0.2f);
			RotateAction (vacuum, 0.0f, 0.3f, iTween.EaseType.linear, iTween.LoopType.none);
			MoveAction (tray, trayStartPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 0.5f,"EnableWoundOpeningTools");
		}
	}

	/// <summary>
	/// The tool snaps to its first point and turns over 0.5 s. The MoveWoundOpenTools call is
	/// invoked to match that 0.5 s.
	/// </summary>
	public void OnCollisionWoundOpenToolUpWithBelly()
	{
		MoveAction (woundOpeningToolUp, woundOpenUpToolEndPoint1, 0.5f, iTween.EaseType.linear, iTween.LoopType.none);
		RotateAction (woundOpeningToolUp, 180.0f, 0.5f, iTween.EaseType.linear, iTween.LoopType.none);
		Invoke ("MoveWoundOpenTools", 0.5f);
	}

	/// <summary>
	/// Same as the upper tool, but it turns to 0 degrees instead of 180.
	/// </summary>
	public void OnCollisionWoundOpenToolDownWithBelly()
	{
		MoveAction (woundOpeningToolDown, woundOpenDownToolEndPoint1, 0.5f, iTween.EaseType.linear, iTween.LoopType.none);
		RotateAction (woundOpeningToolDown, 0.0f, 0.5f, iTween.EaseType.linear, iTween.LoopType.none);
		Invoke ("MoveWoundOpenTools", 0.5f);
	}

	/// <summary>
	/// Each oar turns away from the other (-90 versus 90) over 0.5 s before MoveOars checks both.
	/// </summary>
	public void OnCollisionOarLeftWithBelly()
	{
		MoveAction (oarLeft, oarLeftEndPoint1, 0.5f, iTween.EaseType.linear, iTween.LoopType.none);
		RotateAction (oarLeft, -90.0f, 0.5f, iTween.EaseType.linear, iTween.LoopType.none);
		Invoke ("MoveOars", 0.5f);
	}

	public void OnCollisionOarRightWithBelly()
	{
		MoveAction (oarRight, oarRightEndPoint1, 0.5f, iTween.EaseType.linear, iTween.LoopType.none);
		RotateAction (oarRight, 90.0f, 0.5f, iTween.EaseType.linear, iTween.LoopType.none);
		Invoke ("MoveOars", 0.5f);
	}

	/// <summary>
	/// The tray carrying the marker slides in after 0.5 s; this starts the first stage.
	/// </summary>
	public void OnSplashScreenNextClicked()
	{
		MoveAction (tray, trayEndPoint, 0.5f, iTween.EaseType.linear, iTween.LoopType.none, 0.5f);
	}

	public void OnNextButtonClicked()
	{
		SoundManager.instance.PlayButtonClickSound ();
		// Hides the next button's object so it cannot be pressed again during the 1 s wait.
		operationTheatre.transform.GetChild (1).GetChild (1).gameObject.SetActive (false);
		Invoke ("ReplaceScene",1.0f);
	}

	/// <summary>
	/// Each run waits delayTime and shows frame animationNumber, then starts a new coroutine for
	/// the next frame. With 4 sprites at 0.25 s, frames appear at 0.25, 0.5, 0.75 and 1.0 s, and
	/// the final branch runs at 1.25 s. The final branch hides the cuts, returns both tools and
	/// sends the tray out to EnableOars.
	/// </summary>
	IEnumerator PlayAnimations(int animationNumber, int totalAnimations, float delayTime, Image animationImage, List<Sprite> animationSprites)
	{
		yield return new WaitForSeconds (delayTime);
		if (animationNumber < totalAnimations) {
			animationImage.sprite = animationSprites [animationNumber];
			animationImage.SetNativeSize ();
			animationNumber++;
			StartCoroutine (PlayAnimations (animationNumber, totalAnimations, delayTime, animationImage, animationSprites));
		} else {
			animationNumber = 0;
			cuts.SetActive (false);
			MoveAction (woundOpeningToolDown, woundOpenDownToolStartPoint, 0.3f, iTween.EaseType.easeOutBack, iTween.LoopType.none);
			MoveAction (woundOpeningToolUp, woundOpenUpToolStartPoint, 0.3f, iTween.EaseType.easeOutBack, iTween.LoopType.none);
			RotateAction (woundOpeningToolDown, 70.0f, 0.3f, iTween.EaseType.linear, iTween.LoopType.none);
			RotateAction (woundOpeningToolUp, 70.0f, 0.3f, iTween.EaseType.linear, iTween.LoopType.none);
			MoveAction (tray, trayStartPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 0.5f,"EnableOars");
			StopCoroutine (PlayAnimations (animationNumber, totalAnimations, delayTime, animationImage, animationSprites));
		}
	}

}
