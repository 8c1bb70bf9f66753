/*
 * Builds the main menu and character selection prefabs, each a Parts.Screen root with buttons
 * wired to its view's methods by name.
 */
using UnityEngine;

/// <summary>The screen prefabs NavigationManager shows; each method builds one.</summary>
public static partial class Screens
{
	public static GameObject MainMenu()
	{
		MainView view = Parts.Screen<MainView>("MainMenu");
		GameObject root = view.gameObject;
		view.titleLightning.SetActive(false);
		Parts.Button(view.playButton, view, "OnPlayButtonClicked");
		Parts.Button(Parts.Part("moreFunButton", root), view, "OnMoreFunButtonClicked");
		Parts.Button(Parts.Part("privacyPolicyButton", root), view, "OnPrivacyPolicyButtonClicked");
		// At scale zero the quit popup cannot be seen; its yes and no buttons are its children, so
		// they show only with it.
		view.quitPopup.transform.localScale = Vector3.zero;
		Parts.Button(Parts.Part("quitYesButton", view.quitPopup), view, "OnQuitYesButtonClicked");
		Parts.Button(Parts.Part("quitNoButton", view.quitPopup), view, "OnQuitNoButtonClicked");
		return root;
	}

	/// <summary>Four cards with SwipeView over four slots; only the card in slot 0 can be tapped.</summary>
	public static GameObject CharacterSelection()
	{
		CharacterSelectionView view = Parts.Screen<CharacterSelectionView>("CharacterSelection");
		GameObject root = view.gameObject;
		Transform[] slots = new Transform[4];
		// Slots and cards share x = 300i, which gives 0, 300, 600 and 900; each SwipeView gets its
		// own index and the same slot array.
		for (int i = 0; i < 4; i++)
			slots[i] = Parts.Part("slot" + i, root).At(300f * i, 0f).transform;
		for (int i = 0; i < 4; i++)
		{
			GameObject card = Parts.Part("card" + i, root).At(300f * i, 0f);
			SwipeView swipe = card.AddComponent<SwipeView>();
			swipe.index = i;
			swipe.target = slots;
			swipe.speed = 3000f;
			// Every character button starts disabled and passes its index to OnCharacterClicked.
			Parts.Button(Parts.Part("character" + i, card), view, "OnCharacterClicked", i, false);
		}
		return root;
	}
}
