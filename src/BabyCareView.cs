/*
 * Runs a timed, step-by-step baby treatment mini-game on a UI canvas: three scissor cuts, closing
 * and stitching a wound, zapping germs under a scope, then a bandage and a move to the dress-up
 * scene. Each stage is started by the end of the one before it, through iTween completion
 * callbacks named by string, Invoke delays, and collision or button handlers that are called from
 * outside this class. The stages end on counters: listsCounter and germCounter here, and
 * colliderNumber in GameManager. MoveAction, RotateAction and ScaleAction wrap iTween so that
 * their completion callbacks are sent back to this view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BabyCareView : MonoBehaviour
{
	/// <summary>
	/// Index of the next vein point and scissor pair to show. It also counts the pairs shown so
	/// far, so it is 3 once the third pair is up.
	/// </summary>
	private int listsCounter;
	/// <summary>
	/// Germs zapped so far. The germ stage ends when this reaches 15.
	/// </summary>
	private int germCounter;

	public GameObject tray, scope, blood, wound, belly, woundCloseToolUp, woundCloseToolDown, stitcher, surgeryBackground, germBackground, bandage, laser, bandagePoint, splashScreen, mouth, eyes, next, progressBar;

	/// <summary>
	/// scissors and veinPoints share the id 0 to 2 with scissorEndPoints.
	/// </summary>
	public List<GameObject> scissors, veinPoints, germs;

	/// <summary>
	/// germPoints needs at least 8 entries because MoveGerms picks index 0 to 7.
	/// scissorEndPoints[2] is also the spot where sparkle particles appear.
	/// </summary>
	public List<RectTransform> scissorEndPoints, germPoints;

	public List<Sprite> scissorSprites, woundCloseSprites, stitchingSprites, lipsSprites;

	public List<BoxCollider2D> stitchingColliders;

	public RectTransform trayStartPoint, trayEndPoint, scopeStartPoint, scopeEndPoint, stitcherStartPoint, woundCloseToolUpEndPoint, woundCloseToolDownEndPoint, progressBarStartPoint, progressBarEndPoint;

	public Image progressBarFillValue;

	void Start ()
	{
		GameManager.instance.currentScene = GameUtils.BABY_CARE_SCENE;
		listsCounter = 0;

		// SetViewContents calls the splash screen's Next handler directly, so the first stage
		// starts without a click.
		Invoke ("SetViewContents", 0.1f);
		Invoke ("ShowMonetizationAd", 0.2f);
	}

	void Update () 
	{
	}

	void OnDisable ()
	{
		// Stops the looping cry and any sound still playing, so neither carries on after the view
		// is disabled.
		SoundManager.instance.PlayBabyCryLoop (false);
		SoundManager.instance.StopCurrentSound ();
	}
		
	void ShowMonetizationAd ()
	{
		ShowCharboostMethods.instance.showCharboostInterstitial ("Mid");
	}

	void SetViewContents ()
	{
		OnSplashScreenNextClicked ();
	}

	/// <summary>
	/// Moves obj to the x and y of location. The optional callback is sent to this view with
	/// parameter as its argument, which is how ChangeScissorSprite receives the scissor id.
	/// </summary>
	void MoveAction (GameObject obj, RectTransform location, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0f, string onCompleteFunction = " ", int parameter = 0)
	{
		Hashtable moveParameters = new Hashtable ();

		moveParameters.Add ("x", location.position.x);
		moveParameters.Add ("y", location.position.y);
		moveParameters.Add ("time", time);
		moveParameters.Add ("easetype", actionType);
		moveParameters.Add ("looptype", loopType);
		moveParameters.Add ("delay", delayTime);
		moveParameters.Add ("oncomplete", onCompleteFunction);
		moveParameters.Add ("oncompletetarget", gameObject);
		moveParameters.Add ("oncompleteparams", parameter);

		iTween.MoveTo (obj, moveParameters);
	}

	/// <summary>
	/// Rotates obj around z to the absolute angle amount in degrees. Callbacks work as in
	/// MoveAction.
	/// </summary>
	void RotateAction (GameObject obj, float amount, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0f, string onCompleteFunction = " ", int parameter = 0)
	{
		Hashtable rotateParameters = new Hashtable ();

		rotateParameters.Add ("z", amount);
		rotateParameters.Add ("time", time);
		rotateParameters.Add ("easetype", actionType);
		rotateParameters.Add ("looptype", loopType);
		rotateParameters.Add ("delay", delayTime);
		rotateParameters.Add ("oncomplete", onCompleteFunction);
		rotateParameters.Add ("oncompletetarget", gameObject);
		rotateParameters.Add ("oncompleteparams", parameter);

		iTween.RotateTo (obj, rotateParameters);
	}

	/// <summary>
	/// Scales obj evenly to amount. With pingPong looping it keeps pulsing between its current
	/// scale and amount until stopped.
	/// </summary>
	void ScaleAction (GameObject obj, float amount, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0f, string onCompleteFunction = " ", int parameter = 0)
	{
		Hashtable scaleParameters = new Hashtable ();

		scaleParameters.Add ("scale", new Vector3 (amount, amount, amount));
		scaleParameters.Add ("time", time);
		scaleParameters.Add ("easetype", actionType);
		scaleParameters.Add ("looptype", loopType);
		scaleParameters.Add ("delay", delayTime);
		scaleParameters.Add ("oncomplete", onCompleteFunction);
		scaleParameters.Add ("oncompletetarget", gameObject);
		scaleParameters.Add ("oncompleteparams", parameter);

		iTween.ScaleTo (obj, scaleParameters);
	}

	void SetVeinPoint ()
	{
		veinPoints [listsCounter].gameObject.SetActive (true);
		scissors [listsCounter].GetComponent<ApplicatorListener> ().enabled = true;
		ScaleAction (veinPoints [listsCounter].gameObject, 0.6f, 0.5f, iTween.EaseType.linear, iTween.LoopType.pingPong);
		ScaleAction (scissors [listsCounter].gameObject, 0.8f, 0.5f, iTween.EaseType.linear, iTween.LoopType.pingPong);
		// The increment comes after use, so ChangeScissorSprite sees 1, 2 and 3 after the first,
		// second and third cut.
		listsCounter++;
	}

	void ChangeScissorSprite (int id)
	{
		SoundManager.instance.PlayScissorSound ();
		scissors [id].GetComponent<Image> ().sprite = scissorSprites [id];
		scissors [id].GetComponent<Image> ().SetNativeSize ();

		// Example: after the first cut listsCounter is 1, so the second pair appears 0.5 s later.
		// After the third cut it is 3 and the vein stage ends.
		if (listsCounter < 3) 
		{
			Invoke ("SetVeinPoint", 0.5f);
		} 
		else 
		{
			mouth.GetComponent<Image> ().sprite = lipsSprites [1];
			mouth.GetComponent<Image> ().SetNativeSize ();
			SoundManager.instance.PlaySparkleSound ();
			SoundManager.instance.PlayBabyCryLoop (false);
			ParticleManager.instance.ShowParticle (scissorEndPoints [2].GetComponent<RectTransform> (), "sparkle");

			// A near-instant scale with a 2.5 s delay works as a timer that calls
			// StartSurgeryBackgroundAnimation.
			ScaleAction (surgeryBackground, 1.2f, 0.01f, iTween.EaseType.linear, iTween.LoopType.none, 2.5f, "StartSurgeryBackgroundAnimation");
		}
	}

	void StartSurgeryBackgroundAnimation ()
	{
		SoundManager.instance.PlayToolMoveSound ();
		MoveAction (tray, trayStartPoint, 0.3f, iTween.EaseType.linear, iTween.LoopType.none);
		MoveAction (woundCloseToolUp, woundCloseToolUpEndPoint, 1f, iTween.EaseType.linear, iTween.LoopType.none, 0.2f);
		// Only the lower tool carries the callback. Both tools share the same delay and duration,
		// so they arrive together.
		MoveAction (woundCloseToolDown, woundCloseToolDownEndPoint, 1f, iTween.EaseType.linear, iTween.LoopType.none, 0.2f, "ChangeWoundSprite");
		// Steps through the wound-closing frames, one every 0.2 s, while the tools move in.
		StartCoroutine (PlayAnimations (0, woundCloseSprites.Count, 0.2f, wound.GetComponent<Image> (), woundCloseSprites));
	}

	void ChangeWoundSprite ()
	{
		// Child 1 is the wound image that OnCollisionOfStitcherWithWound redraws. Child 0 is
		// hidden in its place.
		belly.transform.GetChild (1).gameObject.SetActive (true);
		belly.transform.GetChild (0).gameObject.SetActive (false);

		MoveAction (woundCloseToolUp, trayStartPoint, 0.25f, iTween.EaseType.easeInBack, iTween.LoopType.none);
		MoveAction (woundCloseToolDown, trayStartPoint, 0.25f, iTween.EaseType.easeInBack, iTween.LoopType.none);
		tray.transform.GetChild (0).gameObject.SetActive (false);
		tray.transform.GetChild (1).gameObject.SetActive (true);
		// Putting the tray last among its siblings makes the UI draw it above them.
		tray.transform.SetAsLastSibling ();
		MoveAction (tray, trayEndPoint, 0.5f, iTween.EaseType.linear, iTween.LoopType.none);
	}

	void SetStitchCollider ()
	{
		// colliderNumber is read from GameManager and never written here. Example: at 0 collider 1
		// is enabled, and at 3 the stitching stage ends, so stitchingColliders needs indices up to
		// 3.
		if (GameManager.instance.colliderNumber < 3)
		{
			stitchingColliders [GameManager.instance.colliderNumber + 1].enabled = true;
		}
		else
		{
			SoundManager.instance.PlaySparkleSound ();
			ParticleManager.instance.ShowParticle (scissorEndPoints [2].GetComponent<RectTransform> (), "sparkle");
			stitcher.GetComponent<ApplicatorListener> ().enabled = false;
			MoveAction (stitcher, stitcherStartPoint, 0.25f, iTween.EaseType.easeInBack, iTween.LoopType.none);
			MoveAction (tray, trayStartPoint, 0.3f, iTween.EaseType.linear, iTween.LoopType.none, 0.3f);
			// The 1 s wait outlasts the stitcher move (0.25 s) and the tray move (0.3 s delay plus
			// 0.3 s).
			Invoke ("StartGermScene", 1f);
		}
	}

	void StartGermScene ()
	{
		mouth.GetComponent<Image> ().sprite = lipsSprites [0];
		mouth.GetComponent<Image> ().SetNativeSize ();
		SoundManager.instance.PlayBabyCryLoop (true);
		bandagePoint.SetActive (true);
		blood.SetActive (true);
		ScaleAction (bandagePoint, 0.4f, 0.5f, iTween.EaseType.linear, iTween.LoopType.pingPong);
		// Hides every vein point at once through their shared parent.
		veinPoints [0].transform.parent.gameObject.SetActive (false);
		surgeryBackground.SetActive (false);
	}

	void SetGermBackground ()
	{
		SoundManager.instance.PlayBabyCryLoop (false);
		MoveAction (progressBar, progressBarEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none);
		MoveGerms ();
		ScaleAction (germBackground, 1f, 0.1f, iTween.EaseType.linear, iTween.LoopType.none, 0.1f);
	}

	void MoveGerms ()
	{
		SoundManager.instance.PlayRandomGermSounds ();
		// One random duration serves all germs in this round and also schedules the next round, so
		// each move ends as the next begins.
		float time = Random.Range (0.75f, 1f);

		for (int i = 0; i < germs.Count; i++)
		{
			// Zapped germs are deactivated, which drops them from later rounds.
			if (germs [i].gameObject.activeSelf) 
			{
				// Integer Random.Range excludes the upper bound, giving an index from 0 to 7.
				MoveAction (germs [i].gameObject, germPoints [Random.Range (0, 8)], time, iTween.EaseType.linear, iTween.LoopType.none);
				ScaleAction (germs [i].gameObject, Random.Range (0.4f, 1f), time, iTween.EaseType.linear, iTween.LoopType.none);
			}
		}

		// Reschedules itself. Only CancelInvoke in OnGermClicked ends this loop.
		Invoke ("MoveGerms", time);
	}

	void ResetLaser ()
	{
		// Sets alpha to 0 on the laser and its first child, ending the 0.1 s flash that the germ
		// handlers show.
		laser.GetComponent<Image> ().color = new Color (laser.GetComponent<Image> ().color.r, laser.GetComponent<Image> ().color.g, laser.GetComponent<Image> ().color.b, 0);
		laser.transform.GetChild (0).GetComponent<Image> ().color = new Color (laser.transform.GetChild (0).GetComponent<Image> ().color.r, laser.transform.GetChild (0).GetComponent<Image> ().color.g, laser.transform.GetChild (0).GetComponent<Image> ().color.b, 0);
	}

	void ReplaceScene ()
	{
		NavigationManager.instance.ReplaceScene (GameScene.BABYDRESSUP);
	}

	/************************************* BUTTON LISTENER ************************************/

	public void OnCollisionOfScissorWithVein (int id)
	{
		// Ids 0 to 2 also turn the scissor to its own final angle, and that turn's callback passes
		// id on to ChangeScissorSprite. Any other id only moves the scissor and starts no next
		// step.
		veinPoints [id].gameObject.SetActive (false);
		MoveAction (scissors [id].gameObject, scissorEndPoints [id], 0.5f, iTween.EaseType.linear, iTween.LoopType.none);

		switch (id) 
		{
		case 0:
			RotateAction (scissors [id], 180, 0.5f, iTween.EaseType.linear, iTween.LoopType.none, 0, "ChangeScissorSprite", id);
			break;

		case 1:
			RotateAction (scissors [id], 15.09f, 0.5f, iTween.EaseType.linear, iTween.LoopType.none, 0, "ChangeScissorSprite", id);
			break;

		case 2:
			RotateAction (scissors [id], -25.44f, 0.5f, iTween.EaseType.linear, iTween.LoopType.none, 0, "ChangeScissorSprite", id);
			break;
		}
	}

	public void OnCollisionOfStitcherWithWound ()
	{
		SoundManager.instance.PlayOuchSound ();
		// iTween.RotateBy counts in full turns, so this spins the first child once around z over 1
		// s.
		iTween.RotateBy (stitcher.transform.GetChild (0).gameObject, new Vector3 (0, 0, 1), 1f);
		// colliderNumber picks the frame, so stitchingSprites needs an entry for each value it
		// reaches.
		belly.transform.GetChild (1).GetComponent<Image> ().sprite = stitchingSprites [GameManager.instance.colliderNumber];
		belly.transform.GetChild (1).GetComponent<Image> ().SetNativeSize ();
		Invoke ("SetStitchCollider", 1.2f);
	}

	public void OnBloodDropClicked ()
	{
		// Disabling the button keeps a second click from restarting the scope animation.
		blood.GetComponent<Button> ().enabled = false;
		bandagePoint.SetActive (false);
		MoveAction (scope, scopeEndPoint, 1f, iTween.EaseType.linear, iTween.LoopType.none);
		// The 1.2 s delay lets the 1 s move finish. The scope then doubles in size over 3 s before
		// the germ stage opens.
		ScaleAction (scope, 2f, 3f, iTween.EaseType.linear, iTween.LoopType.none, 1.2f, "SetGermBackground");
	}

	public void OnGermClicked (int id)
	{
		SoundManager.instance.PlayLaserSound ();
		ParticleManager.instance.ShowParticle (germs [id].GetComponent<RectTransform>(), "smoke");
		laser.GetComponent<Image> ().color = new Color (laser.GetComponent<Image> ().color.r, laser.GetComponent<Image> ().color.g, laser.GetComponent<Image> ().color.b, 1);
		laser.transform.GetChild (0).GetComponent<Image> ().color = new Color (laser.transform.GetChild (0).GetComponent<Image> ().color.r, laser.transform.GetChild (0).GetComponent<Image> ().color.g, laser.transform.GetChild (0).GetComponent<Image> ().color.b, 1);
		// Stopping its tweens freezes the germ where it was hit.
		iTween.Stop (germs [id].gameObject);
		germs [id].GetComponent<Button> ().enabled = false;
		// Fifteen hits add up to 0.99, which is why the last hit sets the fill to exactly 1.
		progressBarFillValue.fillAmount += 0.066f;
		germs [id].transform.GetChild (0).gameObject.SetActive (true);

		// Puts the laser under the pointer, then sets z back to 0 so it sits on the z = 0 plane
		// instead of at the camera's depth.
		laser.transform.position = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		laser.transform.position = new Vector3 (laser.transform.position.x, laser.transform.position.y, 0);

		germCounter++;
		Invoke ("ResetLaser", 0.1f);

		// The fifteenth hit ends the stage: germ movement stops, the scope and germ view close,
		// and the progress bar leaves. The tray returns showing its third child while the bandage
		// point pulses again for OnCollisionOfBandageWithCut.
		if (germCounter == 15)
		{
			progressBarFillValue.fillAmount = 1;
			CancelInvoke ("MoveGerms");
			SoundManager.instance.PlaySparkleSound ();
			ParticleManager.instance.ShowParticle (germs [id].GetComponent<RectTransform>(), "smoke");
			ParticleManager.instance.ShowParticle (scissorEndPoints [2].GetComponent<RectTransform> (), "sparkle");
			scope.SetActive (false);
			eyes.SetActive (false);
			mouth.GetComponent<Image> ().sprite = lipsSprites [1];
			mouth.GetComponent<Image> ().SetNativeSize ();
			germs [id].gameObject.SetActive (false);
			tray.transform.GetChild (1).gameObject.SetActive (false);
			tray.transform.GetChild (2).gameObject.SetActive (true);
			blood.SetActive (false);
			bandagePoint.SetActive (true);

			ScaleAction (germBackground, 0f, 0.01f, iTween.EaseType.linear, iTween.LoopType.none, 0.5f);
			ScaleAction (bandagePoint, 0.4f, 0.5f, iTween.EaseType.linear, iTween.LoopType.pingPong);
			MoveAction (tray, trayEndPoint, 0.5f, iTween.EaseType.linear, iTween.LoopType.none, 0.3f);
			MoveAction (progressBar, progressBarStartPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none);
		}
		else
		{
			// Both branches hide the hit germ. The else only skips the end-of-stage work.
			germs [id].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// A miss shows the same 0.1 s laser flash at the pointer but counts nothing.
	/// </summary>
	public void OnGermBackgroundClicked ()
	{
		laser.transform.position = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		laser.transform.position = new Vector3 (laser.transform.position.x, laser.transform.position.y, 0);
		laser.GetComponent<Image> ().color = new Color (laser.GetComponent<Image> ().color.r, laser.GetComponent<Image> ().color.g, laser.GetComponent<Image> ().color.b, 1);
		laser.transform.GetChild (0).GetComponent<Image> ().color = new Color (laser.transform.GetChild (0).GetComponent<Image> ().color.r, laser.transform.GetChild (0).GetComponent<Image> ().color.g, laser.transform.GetChild (0).GetComponent<Image> ().color.b, 1);
		Invoke ("ResetLaser", 0.1f);
	}

	public void OnCollisionOfBandageWithCut ()
	{
		mouth.GetComponent<Image> ().sprite = lipsSprites [2];
		mouth.GetComponent<Image> ().SetNativeSize ();
		SoundManager.instance.PlaySparkleSound ();
		ParticleManager.instance.ShowParticle (scissorEndPoints [2].GetComponent<RectTransform> (), "sparkle");
		SoundManager.instance.PlayBabySmileMusic ();

		bandagePoint.SetActive (false);
		// Places the bandage where the point was, at full scale.
		bandage.transform.position = bandagePoint.transform.position;
		bandage.transform.localScale = Vector3.one;
		next.SetActive (true);

		// Only a stored value of exactly 4 becomes 5. Higher values stay as they are, and a
		// missing key reads as 0 and is left unset. A characterSelected outside 0 to 2 changes
		// nothing.
		switch (GameManager.instance.characterSelected)
		{
		case 0:
			if (PlayerPrefs.GetInt ("UnlockedLevelsCharacter1") == 4) 
			{
				PlayerPrefs.SetInt ("UnlockedLevelsCharacter1", 5);
			}
			break;

		case 1:
			if (PlayerPrefs.GetInt ("UnlockedLevelsCharacter2") == 4) 
			{
				PlayerPrefs.SetInt ("UnlockedLevelsCharacter2", 5);
			}
			break;

		case 2:
			if (PlayerPrefs.GetInt ("UnlockedLevelsCharacter3") == 4) 
			{
				PlayerPrefs.SetInt ("UnlockedLevelsCharacter3", 5);
			}
			break;
		}
	}

	public void OnSplashScreenNextClicked ()
	{
		SoundManager.instance.PlayBabyCryLoop (true);
		MoveAction (tray, trayEndPoint, 0.5f, iTween.EaseType.linear, iTween.LoopType.none, 0.5f);
		Invoke ("SetVeinPoint", 1f);
	}

	public void OnNextButtonClicked ()
	{
		next.SetActive (false);
		SoundManager.instance.PlayButtonClickSound ();
		// The scene is replaced 1 s after the click.
		Invoke ("ReplaceScene", 1f);
	}

	/// <summary>
	/// Each call waits delayTime, shows one frame and starts a new coroutine for the next index.
	/// Example with 3 sprites and 0.2 s: the frames change at 0.2, 0.4 and 0.6 s, and the call that
	/// ends after 0.8 s shows nothing.
	/// </summary>
	IEnumerator PlayAnimations (int animationNumber, int totalAnimations, float delayTime, Image animationImage, List<Sprite> animationSprites)
	{
		yield return new WaitForSeconds (delayTime);

		if (animationNumber < totalAnimations) 
		{
			animationImage.sprite = animationSprites [animationNumber];
			animationImage.SetNativeSize ();
			animationNumber++;
			StartCoroutine (PlayAnimations (animationNumber, totalAnimations, delayTime, animationImage, animationSprites));
		} 
		else 
		{
			animationNumber = 0;
			StopCoroutine (PlayAnimations (animationNumber, totalAnimations, delayTime, animationImage, animationSprites));
		}
	}
}
