using UnityEngine;

public static partial class Screens
{
	public static GameObject BabyDressUp()
	{
		BabyDressUpView view = Parts.Screen<BabyDressUpView>("BabyDressUp");
		return view.gameObject;
	}

	public static GameObject WorldTour()
	{
		LastSceneView view = Parts.Screen<LastSceneView>("WorldTour");
		return view.gameObject;
	}
}
