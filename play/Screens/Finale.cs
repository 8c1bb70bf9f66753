/*
 * Builds the baby dress-up and world tour screen prefabs. Parts.Screen makes each root with its
 * view and gives every empty field a placeholder. The method then places the start and end points,
 * parents parts so they move together, tags colliders and wires ApplicatorListener and Button
 * events to view methods named by string. It returns the root, which Boot hands to
 * NavigationManager.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Screens
{
	/// <summary>
	/// The baby on the left, the tray, mask, nebulizer and grids off screen; the tray holds the injection
	/// (child 0) and the cloth (child 1), the grids the clothes (child 0) and the pacifiers (child 1).
	/// </summary>
	public static GameObject BabyDressUp()
	{
		BabyDressUpView view = Parts.Screen<BabyDressUpView>("BabyDressUp");
		GameObject root = view.gameObject;
		// Each start point lies off screen, above at y 800 or to the side at x ±1000, and its end
		// point lies on screen; the tray, for one, waits at (1000, -250) and slides to (450,
		// -250).
		view.maskStartPoint.gameObject.At(0f, 800f);
		view.maskEndPoint.gameObject.At(0f, 100f);
		view.maskFixPoint.gameObject.At(0f, 60f);
		view.nebulizerStartPoint.gameObject.At(-1000f, -100f);
		view.nebulizerEndPoint.gameObject.At(-450f, -100f);
		view.progressBarStartPoint.gameObject.At(0f, 800f);
		view.progressBarEndPoint.gameObject.At(0f, 320f);
		view.trayStartPoint.gameObject.At(1000f, -250f);
		view.trayEndPoint.gameObject.At(450f, -250f);
		view.injectionStartPoint.gameObject.At(450f, -250f);
		view.clothStartPoint.gameObject.At(450f, -250f);
		view.injectionMedicineStartPoint.gameObject.At(1000f, 200f);
		view.injectionMedicineEndPoint.gameObject.At(450f, 150f);
		view.injectionEndPoint.gameObject.At(450f, 0f);
		view.injectionInnerBodyEndPoint1.gameObject.At(450f, -40f);
		view.injectionEndPoint2.gameObject.At(100f, -50f);
		view.injectionInnerBodyEndPoint2.gameObject.At(100f, -20f);
		view.gridStartPoint.gameObject.At(1000f, 0f);
		view.gridEndPoint.gameObject.At(450f, 0f);

		view.blackScreen.color = Color.black;
		view.baby.At(-100f, 0f);
		// The baby's own collider starts off; the lips and dust are parented to it so they move
		// with it, and they keep their own enabled Mouth and Dirt colliders.
		Parts.Collider(view.baby, false, "Baby");
		view.lips.transform.SetParent(view.baby.transform);
		Parts.Collider(view.lips.gameObject, true, "Mouth");
		view.dust.transform.SetParent(view.baby.transform);
		Parts.Collider(view.dust.gameObject, true, "Dirt");
		view.indicator.SetActive(false);
		view.clothBaby.SetActive(false);
		view.nipple.SetActive(false);

		Parts.Part("mist", view.mask);
		// Listener leaves the mask's ApplicatorListener disabled; the mask itself waits on its
		// start point.
		Parts.Listener(view.mask, "Mask").onEnterCollider = Parts.Calls(view, "OnEnterCollisionOfMask");
		view.mask.At(0f, 800f);

		Parts.Part("tube", view.nebulizer);
		Parts.Part("pump", view.nebulizer);
		view.nebulizerButton.transform.SetParent(view.nebulizer.transform);
		Parts.Button(view.nebulizerButton, view, "OnNebulizerButtonClicked");
		view.nebulizerButton.AddComponent<ActionManager>().enabled = false;
		view.nebulizer.At(-1000f, -100f);

		view.progressBarFillAmount.transform.SetParent(view.progressBar.transform);
		view.progressBarFillAmount.fillAmount = 0f;
		view.progressBar.At(0f, 800f);

		view.injection.transform.SetParent(view.tray.transform);
		view.cloth.transform.SetParent(view.tray.transform);
		view.cloth.SetActive(false);
		view.tray.At(1000f, -250f);
		Parts.Part("barrel", view.injection);
		Parts.Part("plunger", view.injection);
		// The injection and cloth listeners start enabled, but the injection's Button starts
		// disabled, so tapping it does nothing at first.
		ApplicatorListener injection = Parts.Listener(view.injection, "Injection", true);
		injection.onEnterCollider = Parts.Calls(view, "OnBeginDragOfInjection");
		injection.onStayingCollider = Parts.Calls(view, "OnCollisionOfInjectionWithMedicine");
		injection.onExitCollider = Parts.Calls(view, "OnCollisionOfInjectionWithBaby");
		Parts.Button(view.injection, view, "OnInjectionClicked", null, false);
		Parts.Collider(view.injectionMedicine.At(1000f, 200f), true, "InjectionMedicine");

		view.dirtyCloth.transform.SetParent(view.cloth.transform);
		view.dirtyCloth.color = new Color(1f, 1f, 1f, 0f);
		ApplicatorListener cloth = Parts.Listener(view.cloth, "Cloth", true);
		cloth.onEnterCollider = Parts.Calls(view, "OnBeginDragOfClothWithDirt");
		cloth.onStayingCollider = Parts.Calls(view, "OnCollsionClothWithDirt");
		cloth.onExitCollider = Parts.Calls(view, "OnEndDragOfCloth");

		(string grid, string item, string method)[] grids = { ("clothesGrid", "clothes", "ClothSelected"), ("pacifierGrid", "pacifier", "NippleSelected") };
		foreach (var (grid, item, method) in grids)
		{
			// Both grids start at the grid start point, (1000, 0), off screen to the right.
			GameObject g = Parts.Part(grid, view.grids).At(1000f, 0f);
			for (int i = 0; i < 5; i++)
				Parts.Button(Parts.Part(item + i, g).At(0f, 200f - 100f * i), view, method, i);
		}
		Parts.Button(view.clothNextButton, view, "OnClothNextButtonClicked");
		Parts.Button(view.nippleNextButton, view, "OnNippleNextButtonClicked");
		view.clothNextButton.SetActive(false);
		view.nippleNextButton.SetActive(false);
		return root;
	}

	/// <summary>The chosen character on a background that changes with each tap, and cheers flying in.</summary>
	public static GameObject WorldTour()
	{
		LastSceneView view = Parts.Screen<LastSceneView>("WorldTour", ("bgImages", 10), ("amazingTextStartingPoints", 4));
		GameObject root = view.gameObject;
		// A list field with no count in the lists gets an empty array from Fill, so this one is
		// replaced by five sprites named after the cheers.
		view.appreciatingTexts = new[] { "wow", "Amazing", "Awesome", "Fabulous", "great" }.Select(n => new Sprite { name = n }).ToArray();
		// The four cheer start points go to the corners: i = 0 at (-700, 400), 1 at (700, 400), 2
		// at (-700, -400) and 3 at (700, -400).
		for (int i = 0; i < 4; i++)
			view.amazingTextStartingPoints[i].At(i % 2 == 0 ? -700f : 700f, i < 2 ? 400f : -400f);
		view.amazingTextEndPoint.gameObject.At(0f, 200f);
		view.amazingText.gameObject.SetActive(false);
		view.blackScreen.color = Color.black;
		Parts.Button(view.bg.gameObject, view, "onClickBgButton");
		// Home sits top left; more games and rate us sit top right, one above the other.
		Parts.Button(Parts.Part("homeButton", root).At(-550f, 300f), view, "onClickHomeButton");
		Parts.Button(Parts.Part("moreGamesButton", root).At(550f, 300f), view, "onClickMoreGamesButton");
		Parts.Button(Parts.Part("rateUsButton", root).At(550f, 200f), view, "onClickRateUsButton");
		return root;
	}
}
