/*
 * Jitters an object's local Y position around a cached origin. _shakeId acts as a generation
 * counter: play starts a coroutine with a new id, stop bumps it, and a running coroutine quits
 * once its id is stale. A shake that ends on its own restores the origin and sets the id to -1.
 */
using UnityEngine;
using System.Collections;

public class Shake : MonoBehaviour {

	public float defaultIntensity;
	public float defaultDecay;
	public float defaultDuration;

	private int _shakeId;
	private Vector3 _originalPosition;
	private Transform _cachedTransform;

	public bool isPlaying() {
		return !(_shakeId == -1);
	}

	/// <summary>
	/// Caches the transform and origin on first use only, so later calls keep the first position as
	/// the rest point.
	/// </summary>
	public void init() {

		if (this._cachedTransform) {
			return;
		}

		this._cachedTransform = transform;
		this._originalPosition = this._cachedTransform.localPosition;
	}


	public void play(float shakeIntensity, float shakeDecay, float duration) {
		init ();
		// Inactive objects cannot run coroutines, so play does nothing then.
		if (this.gameObject.activeInHierarchy) {
			StartCoroutine(process (++_shakeId, shakeIntensity, shakeDecay, duration));
		}
	}

	public void stop() {
		init ();
		_shakeId++;
		this._cachedTransform.localPosition = _originalPosition;
	}

	private IEnumerator process(int id, float shakeIntensity, float shakeDecay, float duration) {

		while (duration > 0f && id == _shakeId) {

			// Only Y varies. Intensity falls by decay once per frame, not per second.
			var pos = _originalPosition + Random.insideUnitSphere * shakeIntensity;
			pos.x = _originalPosition.x;
			pos.z = _originalPosition.z;
			_cachedTransform.localPosition = pos;

			shakeIntensity -= shakeDecay;
			duration -= Time.deltaTime;
			yield return null;
		}

		if (_shakeId == id) {
			_cachedTransform.localPosition = this._originalPosition;
			_shakeId = -1;
		}
		
	}
}
