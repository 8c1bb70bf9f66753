/*
 * Central audio player kept as a singleton across scenes. Short effects are fired with PlayOneShot
 * on the AudioSource of this GameObject, while loops and music each have a dedicated AudioSource
 * that is started or stopped by a flag. Every clip method returns silently when its clip is
 * unassigned. The music methods swap among the background, dress-up and operation tracks by
 * stopping one source before playing another, and random helpers pick among the appreciation or
 * germ clips.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public bool isTesting;

	/// <summary>
	/// Dedicated sources for loops and music, each started and stopped on its own rather than
	/// through the one-shot source.
	/// </summary>
	public AudioSource backgroundLoop;

	public AudioSource babyCry;

	public AudioSource babyDressUp;

	public AudioSource heartBeat;

	public AudioSource shower;

	public AudioSource rubbing;

	public AudioSource electricitySound;

	public AudioSource robotWalkBlue;

	public AudioSource robotWalkRed;

	public AudioSource operationSceneSound;

	/// <summary>
	/// Clips for one-shot effects; any may be left empty in the inspector, and its play method then
	/// does nothing.
	/// </summary>
	public AudioClip buttonClick;

	public AudioClip drink;

	public AudioClip eating;

	public AudioClip sparkle;

	public AudioClip babySmile;

	public AudioClip injectionPush;

	public AudioClip nebulizer;

	public AudioClip scissor;

	public AudioClip toolMove;

	public AudioClip ouch;

	public AudioClip laser;

	public AudioClip dipSound;

	public AudioClip sucking;

	public AudioClip thermometer;

	public AudioClip ecgSound;

	public AudioClip delicious;

	public AudioClip sweet;

	public AudioClip yummy;

	public AudioClip amazing;

	public AudioClip awesome;

	public AudioClip fabulous;

	public AudioClip great;

	public AudioClip wow;

	public AudioClip germ1;

	public AudioClip germ2;

	public AudioClip germ3;

	public AudioClip germ4;

	public AudioClip germ5;

	public AudioClip germ6;

	public AudioClip batHit;

	public AudioClip bomb;

	public AudioClip shutter;

	public AudioClip germKill;

	public AudioClip coins;

	public AudioClip time;

	public AudioClip path;

	public AudioClip electricity;

	public AudioClip carCrashSound;

	public AudioClip rightDonut;

	public AudioClip wrongSeaCreature;

	public AudioClip greatJob;

	public AudioClip rightLight;

	public bool showDebugLogs;

	private static SoundManager _instance;

	/// <summary>
	/// Lazy lookup for callers that run before Awake: it finds a SoundManager in the scene and
	/// marks its GameObject to survive scene loads.
	/// </summary>
	public static SoundManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType<SoundManager>();
				UnityEngine.Object.DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	private void Awake()
	{
		// The first SoundManager becomes the shared instance; a copy brought in by a later scene
		// destroys its whole GameObject, so every call reaches the first one.
		if (_instance == null)
		{
			_instance = this;
			UnityEngine.Object.DontDestroyOnLoad(this);
		}
		else if (this != _instance)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	private void Update()
	{
	}

	private void Start()
	{
	}

	/// <summary>
	/// Volume and pitch affect only backgroundLoop, not the one-shot source or the other loops.
	/// </summary>
	public void SetBackgroundMusicVolume(float value)
	{
		backgroundLoop.volume = value;
	}

	public void SetBackgroundMusicPitch(float value)
	{
		backgroundLoop.pitch = value;
	}

	public void PlayButtonClickSound()
	{
		// The conversion of a UnityEngine.Object to bool is false for an unassigned or destroyed
		// clip, so the method skips it instead of passing null to PlayOneShot; the same guard is
		// used in each clip method below.
		if (buttonClick)
		{
			// PlayOneShot layers the clip over anything this source is already playing, so rapid
			// calls overlap instead of cutting each other off; the GameObject needs its own
			// AudioSource for this lookup.
			gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClick);
		}
	}

	public void PlayEatingSound()
	{
		if (eating)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(eating);
		}
	}

	public void PlayDrinkSound()
	{
		if (drink)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(drink);
		}
	}

	public void PlaySparkleSound()
	{
		if (sparkle)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(sparkle);
		}
	}

	public void PlayBabySmileMusic()
	{
		if (babySmile)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(babySmile);
		}
	}

	public void PlayInjectionMusic()
	{
		if (injectionPush)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(injectionPush);
		}
	}

	public void PlayNebulizerMusic()
	{
		if (nebulizer)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(nebulizer);
		}
	}

	public void PlayScissorSound()
	{
		if (scissor)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(scissor);
		}
	}

	public void PlayToolMoveSound()
	{
		if (toolMove)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(toolMove);
		}
	}

	public void PlayOuchSound()
	{
		if (ouch)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(ouch);
		}
	}

	public void PlayLaserSound()
	{
		if (laser)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(laser);
		}
	}

	public void PlayDipSound()
	{
		if (dipSound)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(dipSound);
		}
	}

	public void PlaySuckingSound()
	{
		if (sucking)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(sucking);
		}
	}

	public void PlayThermometerSound()
	{
		if (thermometer)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(thermometer);
		}
	}

	public void PlayECGSound()
	{
		if (ecgSound)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(ecgSound);
		}
	}

	public void PlayWrongSeaCreatureSound()
	{
		if (wrongSeaCreature)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(wrongSeaCreature);
		}
	}

	public void PlayRightLightSound()
	{
		if (rightLight)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(rightLight);
		}
	}

	public void PlayRightDonutSound()
	{
		if (rightDonut)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(rightDonut);
		}
	}

	public void PlayGreatJobSound()
	{
		if (greatJob)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(greatJob);
		}
	}

	public void PlayElectricSound()
	{
		if (electricity)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(electricity);
		}
	}

	public void PlayCarCrashSound()
	{
		if (carCrashSound)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(carCrashSound);
		}
	}

	public void PlayGermKillSound()
	{
		if (germKill)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(germKill);
		}
	}

	public void PlayCoinsSound()
	{
		if (coins)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(coins);
		}
	}

	public void PlayTimeSound()
	{
		if (time)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(time);
		}
	}

	public void PlayBombSound()
	{
		if (bomb)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(bomb);
		}
	}

	public void PlayBatHitSound()
	{
		if (batHit)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(batHit);
		}
	}

	public void PlayPathSound()
	{
		if (path)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(path);
		}
	}

	public void PlayShutterSound()
	{
		if (shutter)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(shutter);
		}
	}

	public void PlayWowSound()
	{
		if (wow)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(wow);
		}
	}

	public void PlayAmazingSound()
	{
		if (amazing)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(amazing);
		}
	}

	/// <summary>
	/// Plays the same clip as PlayAmazingVoice(1).
	/// </summary>
	public void PlayAwsomeSound()
	{
		if (awesome)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(awesome);
		}
	}

	public void PlayFabolousSound()
	{
		if (fabulous)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(fabulous);
		}
	}

	public void PlayGreatSound()
	{
		if (great)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(great);
		}
	}

	public void PlayRandomAppreciationVoice()
	{
		// The integer Random.Range excludes its maximum, so this yields 1, 2 or 3, and each of the
		// three clips has a one-in-three chance.
		switch (Random.Range(1, 4))
		{
		case 1:
			if (delicious)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(delicious);
			}
			break;
		case 2:
			if (sweet)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(sweet);
			}
			break;
		case 3:
			if (yummy)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(yummy);
			}
			break;
		}
	}

	/// <summary>
	/// The caller picks the clip: 0 amazing, 1 awesome, 2 fabulous, 3 great, 4 wow;
	/// any other id plays nothing.
	/// </summary>
	public void PlayAmazingVoice(int id)
	{
		switch (id)
		{
		case 0:
			if (amazing)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(amazing);
			}
			break;
		case 1:
			if (awesome)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(awesome);
			}
			break;
		case 2:
			if (fabulous)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(fabulous);
			}
			break;
		case 3:
			if (great)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(great);
			}
			break;
		case 4:
			if (wow)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(wow);
			}
			break;
		}
	}

	public void PlayRandomGermSounds()
	{
		// Yields 0 to 5 inclusive, matching the six cases; for example, 3 plays germ4.
		switch (Random.Range(0, 6))
		{
		case 0:
			if (germ1)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(germ1);
			}
			break;
		case 1:
			if (germ2)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(germ2);
			}
			break;
		case 2:
			if (germ3)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(germ3);
			}
			break;
		case 3:
			if (germ4)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(germ4);
			}
			break;
		case 4:
			if (germ5)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(germ5);
			}
			break;
		case 5:
			if (germ6)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(germ6);
			}
			break;
		}
	}

	public void PlayBabyCryLoop(bool enable)
	{
		// When enabled, the source is started only if it is not already playing, so repeated calls
		// do not restart the loop from its beginning; false stops it, and an unassigned source
		// makes the call do nothing. The other loop methods below follow the same pattern.
		if (babyCry && enable)
		{
			if (!babyCry.isPlaying)
			{
				babyCry.Play();
			}
		}
		else if (babyCry)
		{
			babyCry.Stop();
		}
	}

	public void PlayHeartBeatLoop(bool enable)
	{
		if (heartBeat && enable)
		{
			if (!heartBeat.isPlaying)
			{
				heartBeat.Play();
			}
		}
		else if (heartBeat)
		{
			heartBeat.Stop();
		}
	}

	public void PlayShowerLoop(bool enable)
	{
		if (shower && enable)
		{
			if (!shower.isPlaying)
			{
				shower.Play();
			}
		}
		else if (shower)
		{
			shower.Stop();
		}
	}

	public void PlayRubbingLoop(bool enable)
	{
		if (rubbing && enable)
		{
			if (!rubbing.isPlaying)
			{
				rubbing.Play();
			}
		}
		else if (rubbing)
		{
			rubbing.Stop();
		}
	}

	public void PlayElectricitySoundLoop(bool enable)
	{
		if (electricitySound && enable)
		{
			if (!electricitySound.isPlaying)
			{
				electricitySound.Play();
			}
		}
		else if (electricitySound)
		{
			electricitySound.Stop();
		}
	}

	public void PlayRobotWalkBlueLoop(bool enable)
	{
		if (robotWalkBlue && enable)
		{
			if (!robotWalkBlue.isPlaying)
			{
				robotWalkBlue.Play();
			}
		}
		else if (robotWalkBlue)
		{
			robotWalkBlue.Stop();
		}
	}

	public void PlayRobotWalkRedLoop(bool enable)
	{
		if (robotWalkRed && enable)
		{
			if (!robotWalkRed.isPlaying)
			{
				robotWalkRed.Play();
			}
		}
		else if (robotWalkRed)
		{
			robotWalkRed.Stop();
		}
	}

	public void StopCurrentSound()
	{
		// Stops only the AudioSource found on this GameObject, the one the one-shot methods play
		// through.
		gameObject.GetComponent<AudioSource>().Stop();
	}

	public void PlayDressUpMusic()
	{
		// Stopping the background first keeps the two tracks from overlapping.
		backgroundLoop.Stop();
		babyDressUp.Play();
	}

	public void PlayBackgroundMusic()
	{
		// Both alternate tracks are stopped, so only the background loop plays whichever scene
		// music was active before.
		babyDressUp.Stop();
		operationSceneSound.Stop();
		backgroundLoop.Play();
	}

	public void PlayOperationTheatreMusic()
	{
		// Only backgroundLoop is stopped here, so dress-up music that is already playing carries
		// on alongside this track.
		backgroundLoop.Stop();
		operationSceneSound.Play();
	}
}
