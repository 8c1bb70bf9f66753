using UnityEngine;

public static partial class Screens
{
	public static GameObject Surgery()
	{
		SurgeryView view = Parts.Screen<SurgeryView>("Surgery");
		return view.gameObject;
	}

	public static GameObject BabyCare()
	{
		BabyCareView view = Parts.Screen<BabyCareView>("BabyCare");
		return view.gameObject;
	}
}
