/*
 * Persistent singleton that holds cross-scene game state: pause and first-loop flags, the current
 * selections, the player objects, and the item lists pulled from DataProvider. Awake claims the
 * single instance and keeps it across scene loads. Start resets the flags and builds the data, so
 * these fields hold their startup values only after Start has run.
 */
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour {
    public bool ShowDebugLogs = false;

    private static GameManager _instance;

    /// <summary>
    /// Falls back to searching the loaded scenes if no Awake has set the instance yet. A
    /// GameManager must exist somewhere; otherwise FindObjectOfType returns null and reading its
    /// gameObject throws.
    /// </summary>
    public static GameManager instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<GameManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    public ArrayList mommyCareClothesDataList;
    public ArrayList mommyCareHairDataList;
    public ArrayList mommyCareCharacterDataList;

    public ArrayList babyClothesDataList;
    public ArrayList babyNipplesDataList;

    public ArrayList worldTourCharacterDataList;

    [HideInInspector]
	public bool isGameFirstLoop = false, isGamePaused = false;

	[HideInInspector]
	public int characterSelected;

    [HideInInspector]
    public string currentScene;

    [HideInInspector]
    public int colliderNumber;

    [HideInInspector]
    public string markerMod;

    [HideInInspector]
    public int wireTag = 0;

    public BaseItem selectedCharacter;
    public BaseItem selectedCloth;
    public BaseItem selectedNipple;
    public BaseItem selectedBackground;
    public BaseItem selectedEffect;
    public BaseItem selectedHairs;

    public Player player;

    public Robots redPlayer;
    public Robots bluePlayer;

    void Awake() {
        Debug.Log ("Awake Called");

        // The first instance keeps itself and survives scene loads. Any later copy, such as one in
        // a reloaded scene, destroys its whole GameObject so only one manager remains.
        if (_instance == null) {
            _instance = this;
            DontDestroyOnLoad (this);
        } else if (this != _instance) {
            Destroy (gameObject);
        }
    }

    void Update() {
        
    }

    /// <summary>
    /// Runs once, after Awake. markerMod starts in first-drag mode, and colliderNumber starts at
    /// -1, a value no zero-based index takes. Multi-touch is switched off for the whole app.
    /// </summary>
    void Start() {
        Debug.Log ("Start Called");

        isGamePaused = false;
        isGameFirstLoop = true;
        Input.multiTouchEnabled = false;
        characterSelected = 0;
        markerMod = GameUtils.MARKER_MODE_FIRSTDRAG;
        colliderNumber = -1;

        player = new Player();


        SetData();


    }

    void OnEnable() {
        Debug.Log ("OnEnable Called");
    }

    void OnDisable() {
        Debug.Log ("OnDisable Called");
    }

    /// <summary>
    /// Replaces every list with fresh copies from DataProvider. Any earlier list references held
    /// elsewhere are left unchanged.
    /// </summary>
    void SetData() {
        mommyCareClothesDataList = DataProvider.GetMommyCareClothesDataList();
        mommyCareHairDataList = DataProvider.GetMommyCareHairDataList();
        mommyCareCharacterDataList = DataProvider.GetMommyCareCharacterDataList();

        babyClothesDataList = DataProvider.GetBabyClothesDataList();
        babyNipplesDataList = DataProvider.GetBabyNipplesDataList();

        worldTourCharacterDataList = DataProvider.GetWorldTourCharactersDataList();
    }

    /// <summary>
    /// Writes only when ShowDebugLogs is ticked, prefixing each message with "GameManager &gt;&gt;
    /// " to mark where it came from.
    /// </summary>
    public void LogDebug(string message) {
        if (ShowDebugLogs) {
            Debug.Log("GameManager >> " + message);
        }
    }

    void LogErrorDebug(string message) {
        if (ShowDebugLogs) {
            Debug.LogError("GameManager >> " + message);
        }
    }
}
