using UnityEngine;

public static partial class Screens
{
	public static GameObject MommyCare()
	{
		MommyCareView view = Parts.Screen<MommyCareView>("MommyCare");
		return view.gameObject;
	}

	public static GameObject MommyCheckUp()
	{
		MommyCheckUpView view = Parts.Screen<MommyCheckUpView>("MommyCheckUp");
		return view.gameObject;
	}
}
