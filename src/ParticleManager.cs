/*
 * Persistent singleton that spawns short-lived particle prefabs at a UI element's position. Each
 * spawned object destroys itself after a fixed delay.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {

	public GameObject sparkle, pinkSparkle, levelComplete, hitItSparkle, smoke;

	private static ParticleManager _instance;

	public static ParticleManager instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<ParticleManager>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	void Awake() {
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (this);
		} else if (this != _instance) {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// The string id picks a prefab. The sparkle, pink sparkle and level-complete effects last 2
	/// seconds and smoke lasts 0.3 seconds. Any other id, including "hitItSparkle", spawns nothing.
	/// </summary>
	public void ShowParticle(RectTransform particlePosition, string id){
		Vector3 pos = particlePosition.transform.position;

		switch (id) {
		case "sparkle":
			GameObject sparkleParticle = Instantiate (sparkle, pos, Quaternion.identity);
			Destroy (sparkleParticle, 2f);
			break;
		case "pinkSparkle":
			GameObject pinkSparkleParticle = Instantiate (pinkSparkle, pos, Quaternion.identity);
			Destroy (pinkSparkleParticle, 2f);
			break;
		case "levelComplete":
			GameObject levelCompleteParticle = Instantiate (levelComplete, pos, Quaternion.identity);
			Destroy (levelCompleteParticle, 2f);
			break;
		case "smoke":
			GameObject smokeParticle = Instantiate (smoke, pos, Quaternion.identity);
			Destroy (smokeParticle, 0.3f);
			break;
		}
	}

	/// <summary>
	/// Returns the spawned object so the caller can adjust it, but Destroy removes it after 1
	/// second. After that, the returned reference compares equal to null.
	/// </summary>
	public GameObject GenerateHitParticles(RectTransform particlePosition) {
		Vector3 pos = particlePosition.transform.position;
		GameObject hitItSparkleParticle =  Instantiate (hitItSparkle, pos, Quaternion.identity);
		Destroy (hitItSparkleParticle, 1f);
		return hitItSparkleParticle;
	}
}
