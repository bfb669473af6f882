using UnityEngine;

/// <summary>
/// Floating number that destroys itself after 2 seconds.
/// </summary>
public class DamageString : MonoBehaviour {

	float accumTime;

	// Update is called once per frame
	void Update () {

		accumTime += Time.deltaTime;
		if (accumTime > 2f) {
			Destroy (this.gameObject);
		}
	}
}
