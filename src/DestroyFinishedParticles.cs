using UnityEngine;

/// <summary>
/// Removes a one-shot effect object once its particle system stops playing.
/// </summary>
public class DestroyFinishedParticles : MonoBehaviour {

	ParticleSystem thisParticleSystem;

	// Use this for initialization
	void Start () {

		thisParticleSystem = this.GetComponent<ParticleSystem>();

	}
	
	// Update is called once per frame
	void Update () {
	
		if (thisParticleSystem.isPlaying) {
			return;
		}

		Destroy(this.gameObject);
	}
}
