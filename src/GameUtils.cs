/// <summary>
/// Declares enums for scenes, banner position and publisher, plus string constants for marker drag
/// stages, gameplay scenes and world modes; SurgeryView stores and compares these strings through
/// GameManager.
/// </summary>
public enum GameScene{GDPR,MAINMENU,CHARACTERSELECTION,MOMMYCARE,MOMMYCHECKUP,SURGERY,BABYCARE,BABYDRESSUP,WORLDTOUR};
public enum BannerPostion{Top,Bottom};
public enum Publisher {NORDENEX, RALROFEN, PRILEVIK, BELTAVIO, GARRIVAN};

public static class GameUtils
{
	//Marker UX Mod
	public const string MARKER_MODE_FIRSTDRAG = "FirstDrag";
	/// <summary>
	/// The marker stage changes from FirstDrag to SecondDrag when the marker touches the belly, and
	/// SurgeryView.Start sets it back to FirstDrag.
	/// </summary>
	public const string MARKER_MODE_SECONDDRAG = "SecondDrag";

	//Gameplay modes
	public const string MOMMY_CARE_SCENE = "MommyCare";
	public const string MOMMY_CHECKUP_SCENE = "MommyCheckUp";
	public const string BABY_DRESSUP_SCENE = "BabyDressUp";
	public const string BABY_CARE_SCENE = "BabyCare";
	public const string SURGERY_SCENE = "Surgery";

	//Gameplay World Mode
	public const string WIRESCENE_MODE = "WireScene";
	public const string HITITSCENE_MODE = "HitItScene";
	public const string FINDPATHSCENE_MODE = "FindPathScene";
}
