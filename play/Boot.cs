using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The boot scene that Unity's scene file would hold, built in code: the main camera, the managers and
/// the screen prefabs that NavigationManager shows.
/// </summary>
public static class Boot
{
	/// <summary>
	/// Starts a new game. With a file, saved progress is kept in it; without, progress starts empty.
	/// </summary>
	public static void Start(string prefsFile = null, int? seed = null)
	{
		Engine.Reset();
		if (prefsFile == null)
			PlayerPrefs.DeleteAll();
		else
			PlayerPrefs.UseFile(prefsFile);
		if (seed != null)
			Random.InitState(seed.Value);
		RewardBasedVideoAd.Reset();

		Engine.BuildingAssets = true;
		GameObject mainMenu = Screens.MainMenu(), characterSelection = Screens.CharacterSelection();
		GameObject mommyCare = Screens.MommyCare(), mommyCheckUp = Screens.MommyCheckUp();
		GameObject surgery = Screens.Surgery(), babyCare = Screens.BabyCare();
		GameObject babyDressUp = Screens.BabyDressUp(), worldTour = Screens.WorldTour();
		Engine.BuildingAssets = false;

		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();

		new GameObject("GameManager").AddComponent<GameManager>();

		NavigationManager navigation = new GameObject("NavigationManager").AddComponent<NavigationManager>();
		navigation.launchScene = GameScene.MAINMENU;
		navigation.mainMenu = mainMenu;
		navigation.characterSelection = characterSelection;
		navigation.mommyCare = mommyCare;
		navigation.mommyCheckUp = mommyCheckUp;
		navigation.surgery = surgery;
		navigation.babyCare = babyCare;
		navigation.babyDressUp = babyDressUp;
		navigation.worldTour = worldTour;

		GameObject sound = new GameObject("SoundManager");
		sound.AddComponent<AudioSource>();
		Parts.Fill(sound.AddComponent<SoundManager>(), sound.transform);

		ParticleManager particles = new GameObject("ParticleManager").AddComponent<ParticleManager>();
		Engine.BuildingAssets = true;
		Parts.Fill(particles, null);
		Engine.BuildingAssets = false;

		ShowAdmobMethods admob = new GameObject("ShowAdmobMethods").AddComponent<ShowAdmobMethods>();
		admob.AndroidBannerID = "banner-id";
		admob.AndroidInterstitialID = "interstitial-id";
		admob.AndroidRewardedVideoID = "rewarded-video-id";
		admob.setupBanner = admob.setupInterstitial = admob.setupRewardedVideo = true;

		new GameObject("ShowCharboostMethods").AddComponent<ShowCharboostMethods>();
	}

	/// <summary>The screen on top of NavigationManager's stack.</summary>
	public static string Screen => NavigationManager.instance.navigationStack?.Count > 0 ? NavigationManager.instance.navigationStack.Peek().ToString() : "none";
}
