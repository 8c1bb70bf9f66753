/*
 * This keeps one instance alive across scenes and passes a location name to Chartboost as an
 * interstitial request. Awake claims the instance or destroys a later duplicate's object, and the
 * instance getter falls back to a scene search when no Awake has set it yet.
 */
using ChartboostSDK;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Singleton that shows Chartboost interstitials at the named locations the screens pass in.
/// </summary>
public class ShowCharboostMethods : MonoBehaviour
{
	private static ShowCharboostMethods _instance;

	public static ShowCharboostMethods instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Object.FindObjectOfType<ShowCharboostMethods>();
				Object.DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			Object.DontDestroyOnLoad(this);
		}
		else if (this != _instance)
		{
			Object.Destroy(gameObject);
		}
	}

	public void showCharboostInterstitial(string location)
	{
		Chartboost.showInterstitial(CBLocation.locationFromName(location));
	}
}
