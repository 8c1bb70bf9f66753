/*
 * Builds the two mother screens, care and check-up. Each starts from Parts.Screen with counts for
 * its list fields. It then renames and places the placeholders, and parents groups under the
 * backgrounds that show and hide them. Tools get a tag, a collider and an ApplicatorListener whose
 * events call view methods by name. Parallel arrays indexed by item drive the loops, so their
 * orders must stay in step.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Screens
{
	/// <summary>
	/// Eight foods by the mouth, each asked for by a bubble sprite of its own name; the weighing background
	/// holds the mother, the scale with its needle and the popup whose child 1 is the next button.
	/// </summary>
	public static GameObject MommyCare()
	{
		MommyCareView view = Parts.Screen<MommyCareView>("MommyCare", ("fruits", 8), ("fruitPoints", 8), ("thinkingSprites", 8),
			("mouthSprites", 3), ("appleSprites", 4), ("bananaSprites", 4), ("cherrySprites", 4), ("strawberrySprites", 4));
		// Names and tags run in step: food i gets the name foods[i], the tag tags[i] and a bubble
		// sprite named foods[i]. Both cherries share one tag, as do both strawberries; each juice
		// has its own.
		string[] foods = { "apple", "banana", "cherry2", "cherry3", "strawberry4", "strawberry5", "orangeJuice", "strawberryJuice" };
		string[] tags = { "Apple", "Banana", "Cherry", "Cherry", "Strawberry", "Strawberry", "OrangeJuice", "StrawberryJuice" };
		for (int i = 0; i < 8; i++)
		{
			// Foods line up at y -300 with x = 100i, from 0 to 700; each fruit point copies its
			// food's position only after the food is placed.
			GameObject food = view.fruits[i].At(100f * i, -300f);
			food.name = view.thinkingSprites[i].name = foods[i];
			view.fruitPoints[i].position = food.transform.position;
			// The listener starts disabled and passes i to OnEnterCollisionOfFruits.
			Parts.Listener(food, tags[i]).onEnterCollider = Parts.Calls(view, "OnEnterCollisionOfFruits", i);
		}
		Parts.Collider(view.mouth.gameObject, true, "Mouth");
		view.blackScreen.color = Color.black;
		view.thinking.transform.localScale = Vector3.zero;
		Parts.Button(Parts.Part("splashNextButton", view.splashScreen), view, "OnNextButtonSplashScreenClicked");
		Parts.Button(view.nextBackgroundButton, view, "OnNextButtonBackgroundClicked").gameObject.SetActive(false);

		Transform weighing = view.weightBackground.transform;
		// These parts are parented with their local placement kept, so hiding the weighing
		// background on the next line hides all five.
		foreach (GameObject part in new[] { view.characterWeightBackground, view.weightScale, view.digitalWeight, view.hand, view.weightPopUp })
			part.transform.SetParent(weighing, false);
		view.weightBackground.SetActive(false);
		Parts.Listener(view.characterWeightBackground, "Mommy", true).onEnterCollider = Parts.Calls(view, "OnCollisionOfMommyWithWeight");
		Parts.Collider(view.weightScale, true, "Weight");
		Parts.Part("needle", view.weightScale);
		view.hand.transform.localScale = view.weightPopUp.transform.localScale = Vector3.zero;
		Parts.Part("weightText", view.weightPopUp);
		// weightText is added first, so this button becomes the popup's child 1.
		view.nextSceneButton.transform.SetParent(view.weightPopUp.transform, false);
		Parts.Button(view.nextSceneButton, view, "OnNextButtonSceneClicked");
		return view.gameObject;
	}

	/// <summary>
	/// Ten tools, each in a slot of toolsParent (the ECG's, last, starts off; after the first four tools are
	/// dragged it is child 5); each listener calls OnBeginDragOf/OnEndDragOf its tag and its own step handler.
	/// </summary>
	public static GameObject MommyCheckUp()
	{
		MommyCheckUpView view = Parts.Screen<MommyCheckUpView>("MommyCheckUp", ("lipsShapes", 3), ("thermometerSprites", 3),
			("toolDragSprites", 10), ("toolOriginalSprites", 10), ("toolStartPoints", 10), ("toolEndPoints", 10), ("injectionPoints", 8),
			("tools", 10), ("toolsTicks", 10));
		GameObject root = view.gameObject;
		// Three parallel arrays are indexed by tool; the null at index 4 makes the injection
		// button a disabled Button instead of a draggable tool.
		string[] names = { "mask", "tissue", "stethoscope", "thermometer", "injectionButton", "spray", "cream", "ultrasound", "cotton", "ecg" };
		string[] tags = { "Mask", "Tissue", "StethoScope", "Thermometer", null, "Spray", "Cream", "UltraSound", "Cotton", "ECG" };
		string[] steps = { "OnEnterCollisionOfMask", "OnStayingOfTissueWithSweat", "OnCollisionOfStethoScope", "OnEnterCollisionOfThermometer", null,
			"OnStayCollisionOfSpray", "OnCollisionOfCreamWithBelly", "OnStayCollisionOfUltraSoundWithBelly", "OnStayCollisionOfCottonWithCream", "OnCollisionOfECGWithHeart" };
		for (int i = 0; i < 10; i++)
		{
			// Slot i sits at (80i, 400), so x runs from 0 to 720; slot 9, the ECG's, is made
			// inactive.
			Transform slot = Parts.Part("toolSlot" + i, view.toolsParent, i != 9).At(80f * i, 400f).transform;
			GameObject tool = view.tools[i];
			tool.name = names[i];
			// The tool, its start point and its tick move into the slot with their local placement
			// kept.
			foreach (Transform t in new[] { tool.transform, view.toolStartPoints[i], view.toolsTicks[i].transform })
				t.SetParent(slot, false);
			view.toolsTicks[i].SetActive(false);
			if (tags[i] == null)
			{
				Parts.Button(tool, view, "OnInjectionButtonClicked", null, false);
				continue;
			}
			// Only the mask, tool 0, has its listener enabled at first; the others keep theirs
			// disabled.
			ApplicatorListener l = Parts.Listener(tool, tags[i], i == 0);
			// Handler names come from the tag, with steps[i] used on staying; for the tag Spray
			// that gives OnBeginDragOfSpray, OnEndDragOfSpray and OnStayCollisionOfSpray.
			l.onEnterCollider = Parts.Calls(view, "OnBeginDragOf" + tags[i]);
			l.onExitCollider = Parts.Calls(view, "OnEndDragOf" + tags[i]);
			l.onStayingCollider = Parts.Calls(view, steps[i]);
		}
		Parts.Part("maskMist", view.tools[0]).transform.localScale = Vector3.zero;
		Parts.Part("sprayMist", view.tools[5], false);

		view.blackScreen.color = Color.black;
		view.progressBarFillAmount.fillAmount = 0f;
		Parts.Button(Parts.Part("splashNextButton", view.splashScreen), view, "OnSplashScreenNextButtonClicked");
		// Target parts with only a tagged collider: the mouth, the heart point and the ECG point.
		Parts.Collider(Parts.Part("mouth", root), true, "Mouth");
		Parts.Collider(Parts.Part("heartPoint", root), true, "StethoScopeColliderPoint");
		Parts.Collider(Parts.Part("ecgPoint", root), true, "ECGCollider");
		view.heart.SetActive(false);
		// Sweat and the cream drop keep enabled colliders but start at scale zero, so they cannot
		// be seen.
		Parts.Collider(view.sweat, true, "Sweat").transform.localScale = Vector3.zero;
		Parts.Collider(view.creamDrop.gameObject, true, "CreamDrop").transform.localScale = Vector3.zero;
		// The cream spread's listener and collider both start off.
		Parts.Listener(view.creamSpread, "CreamSpread", false, false).onStayingCollider = Parts.Calls(view, "OnCollisionOfCreamDropWithCreamSpread");

		Parts.Part("nebulizerBody", view.nebulizer);
		Parts.Part("pump", view.nebulizer);
		Parts.Button(view.nebulizerButton, view, "OnNebulizerButtonClicked");
		view.nebulizerButton.AddComponent<ActionManager>().enabled = false;

		// The syringe, its medicine and the arm indicator live in the injection background and are
		// hidden with it.
		Transform close = view.injectionBackground.transform;
		foreach (GameObject part in new[] { view.injection, view.injectionMedicine, view.armIndicator })
			part.transform.SetParent(close, false);
		view.injectionBackground.SetActive(false);
		view.armIndicator.SetActive(false);
		Parts.Collider(view.injectionMedicine, true, "InjectionMedicine");
		Parts.Collider(Parts.Part("armCollider", close), true, "ArmCollider");
		// The syringe's listener starts disabled, as does its tap Button.
		ApplicatorListener syringe = Parts.Listener(view.injection, "Injection");
		syringe.onEnterCollider = Parts.Calls(view, "OnCollisionOfInjectionWithMedicine");
		syringe.onStayingCollider = Parts.Calls(view, "OnCollisionOfInjectionWithArm");
		Parts.Button(view.injection, view, "OnInjectionClicked", null, false);
		Parts.Part("barrel", view.injection);
		Parts.Part("plunger", view.injection);

		GameObject screen = Parts.Part("ecgScreen", view.ecgMonitor);
		Parts.Part("spark", screen);
		Parts.Part("ecgReading", screen).AddComponent<Text>();
		Parts.Part("ultraSoundImage", Parts.Part("ultraSoundScreen", view.ultraSoundMonitor), false);
		for (int i = 0; i < 4; i++)
			Parts.Part("indicator" + i, view.indicators, false);
		Parts.Button(view.next, view, "OnNextButtonClicked");
		view.next.SetActive(false);
		Parts.Part("operationLight", view.operationBackground, false);
		view.operationBackground.SetActive(false);
		return root;
	}
}
