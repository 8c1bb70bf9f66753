/*
 * Persistent singleton that swaps whole-screen prefabs for the game's screens. Only one screen
 * instance exists at a time, and each screen change pushes its GameScene onto navigationStack.
 * Each frame, the Escape key sends the player back to a fixed parent of the screen on top of that
 * stack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NavigationManager : MonoBehaviour {
	public bool ShowDebugLogs = false;
	/// <summary>
	/// Holds boxed GameScene values. Only the top entry is ever read.
	/// </summary>
	public Stack navigationStack;

	private static NavigationManager _instance;

	public static NavigationManager instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<NavigationManager>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}
	private Dictionary<string, Stack> navigationStacks = new Dictionary<string, Stack>();

	public GameScene launchScene;
	public GameObject GDPR, mainMenu, characterSelection, mommyCare, mommyCheckUp, surgery, babyCare, babyDressUp, worldTour;

	/// <summary>
	/// The live instance of the current screen. SetGameScene destroys it before building the next
	/// one.
	/// </summary>
	private GameObject runningScene;

	void Awake() {
		Debug.Log ("Awake Called");

		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (this);
		} else if (this != _instance) {
			Destroy (gameObject);
		}
	}

	void Update() {
		OnBackKeyPressed ();
	}

	/// <summary>
	/// The stack must exist before SetGameScene pushes onto it. Unity runs Start before the first
	/// Update, so OnBackKeyPressed never sees a null stack.
	/// </summary>
	void Start() {
		runningScene = null;
		navigationStack = new Stack ();
		SetGameScene (launchScene);
	}
		
	void OnEnable() {
		
	}

	void OnDisable() {

	}

	/// <summary>
	/// Destroy is deferred to the end of the frame, so for one frame the old and new screens both
	/// exist. The new instance is activated explicitly in case the prefab was saved inactive.
	/// </summary>
	void SetGameScene(GameScene scene){
		if (runningScene != null)
			Destroy (runningScene);

		switch(scene){
			case GameScene.GDPR:
				runningScene = GetGameSceneInstance (GDPR);break;
			case GameScene.MAINMENU:
				runningScene = GetGameSceneInstance (mainMenu);break;
			case GameScene.CHARACTERSELECTION:
				runningScene = GetGameSceneInstance (characterSelection);break;
			case GameScene.MOMMYCARE:
				runningScene = GetGameSceneInstance (mommyCare);break;
			case GameScene.MOMMYCHECKUP:
				runningScene = GetGameSceneInstance (mommyCheckUp);break;
			case GameScene.SURGERY:
				runningScene = GetGameSceneInstance (surgery);break;
			case GameScene.BABYCARE:
				runningScene = GetGameSceneInstance (babyCare);break;
			case GameScene.BABYDRESSUP:
				runningScene = GetGameSceneInstance (babyDressUp);break;
			case GameScene.WORLDTOUR:
				runningScene = GetGameSceneInstance (worldTour);break;
		}

		navigationStack.Push (scene);
		runningScene.SetActive (true);
	}

	/// <summary>
	/// Copies the prefab's name to drop Unity's "(Clone)" suffix. The prefab root must carry a
	/// Canvas, and that Canvas is pointed at Camera.main so it renders with the scene camera.
	/// </summary>
	GameObject GetGameSceneInstance(GameObject prefab){
		GameObject gameScene = Instantiate (prefab);
		gameScene.name = prefab.name;
		gameScene.GetComponent<Canvas> ().worldCamera = Camera.main;
		return gameScene;
	}

	/// <summary>
	/// Pushes without popping, so the stack keeps growing with each move; only its top matters to
	/// the back key.
	/// </summary>
	public void ReplaceScene(GameScene scene){
		SetGameScene (scene);
	}

	/// <summary>
	/// Clears the history first, then the new screen becomes the only entry.
	/// </summary>
	public void ReplaceSceneWithClear(GameScene scene){
		navigationStack.Clear ();
		SetGameScene (scene);
	}

	/// <summary>
	/// Uses a fixed parent map rather than the recorded history. For example, Escape on WORLDTOUR
	/// always goes to CHARACTERSELECTION, whatever came before. GDPR and MAINMENU have no case, so
	/// Escape does nothing there, and it is ignored while the game is paused.
	/// </summary>
	void OnBackKeyPressed() {
		if (Input.GetKeyDown (KeyCode.Escape) && !GameManager.instance.isGamePaused) {
			switch ((GameScene)navigationStack.Peek ()) {

			case GameScene.CHARACTERSELECTION:
				ReplaceScene(GameScene.MAINMENU);	
				break;

			case GameScene.MOMMYCARE:
				ReplaceScene(GameScene.CHARACTERSELECTION);	
				break;

			case GameScene.MOMMYCHECKUP:
				ReplaceScene(GameScene.MOMMYCARE);	
				break;

			case GameScene.SURGERY:
				ReplaceScene(GameScene.MOMMYCHECKUP);	
				break;

			case GameScene.BABYCARE:
				ReplaceScene(GameScene.SURGERY);	
				break;

			case GameScene.BABYDRESSUP:
				ReplaceScene(GameScene.BABYCARE);	
				break;

			case GameScene.WORLDTOUR:
				ReplaceScene(GameScene.CHARACTERSELECTION);	
				break;
			}
		}
	}
}
