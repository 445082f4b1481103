/*
 * Removes a one-shot effect object once its particle system stops playing.
 */
using UnityEngine;

public class DeadEff : MonoBehaviour {
	public ParticleSystem particle;

	private float speed;
	void Start () {
		particle = GetComponent<ParticleSystem>();
	}

	void Update () {
		if (particle.isPlaying)
			return;

		Destroy (gameObject);
	}
}
