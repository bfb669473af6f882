/*
 * Plays a full-screen reveal for a newly obtained hero. Show reads the hero's row from the info
 * table, swaps in a prefab copy chosen by the hero's element, puts the hero image under chrNode
 * and starts DoProcess. DoProcess waits, fades a white overlay in, reveals the character under it,
 * and fades the overlay out. It then waits for a click before destroying itself, clearing
 * CustomRaycaster's allowance and calling onFinished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroOpenEffect : MonoBehaviour
{
	public float waitDuration = 2.0f;
	public float whiteOutEaseDuration = 1.0f;
	public float whiteOutDuration = 1.0f;
	public float whiteFadeDuration = 0.3f;
	public int Attr;
	public Transform chrNode;
	public Image bg;
	public Image white;
	public bool test;
	public GameObject afterMsg;
	public Text touch_text;

	public static HeroOpenEffect _instance;
	public static HeroOpenEffect instance {
		get	{
			// Unity's null check also treats a destroyed object as missing. The new copy is
			// destroyed at once, but Destroy takes effect only after the current frame's update,
			// so Show can still read it while LoadObject replaces it.
			if (!_instance) {
				_instance = Instantiate (Resources.Load ("prefabs/heroOpenEffect") as GameObject).GetComponent<HeroOpenEffect> ();
				UnityEngine.Object.Destroy (_instance.gameObject);
			}
			return _instance;
		}
	}

	public static void Show (string idx, Action onFinished) {
		CustomRaycaster.addAllowed (null);
		// Column 3 gives the image name and column 7 the element number; int.Parse throws if that
		// column is not a whole number.
		List<string> val = GlobalSingleton<GameData>.instance.getDataDicLine (DicSequenceType.HeroInfoSequence_dic, idx.ToString ());
		string heroImage = val [3];
		instance.Attr = int.Parse (val [7]);
		instance.LoadObject ();
		// Removes the old image before adding the new one; unparenting first takes it out of
		// chrNode at once, since Destroy is deferred.
		if (instance.chrNode.childCount > 0) {
			GameObject go = instance.chrNode.GetChild (0).gameObject;
			UnityHelper.setParent (go.transform, null);
			UnityEngine.Object.Destroy (go);
		}
		CGame.Instance.HeroImage_set (heroImage, instance.chrNode.gameObject);
		instance.touch_text.text = CGameTable.Instance.Get_text (2093);
		instance.gameObject.SetActive (true);
		instance.StartCoroutine (instance.DoProcess (onFinished));
	}
	private void LoadObject () {
		gameObject.SetActive (false);
		
		// Elements 1 to 5 load their own prefab; any other value loads a new copy of the base prefab.
		if(_instance.Attr == 1){
			_instance = Instantiate (Resources.Load ("prefabs/heroOpenEffect_fire") as GameObject).GetComponent<HeroOpenEffect> ();
		}
		if(_instance.Attr == 2){
			_instance = Instantiate (Resources.Load ("prefabs/heroOpenEffect_water") as GameObject).GetComponent<HeroOpenEffect> ();
		}
		if(_instance.Attr == 3){
			_instance = Instantiate (Resources.Load ("prefabs/heroOpenEffect_wind") as GameObject).GetComponent<HeroOpenEffect> ();
		}
		if(_instance.Attr == 4){
			_instance = Instantiate (Resources.Load ("prefabs/heroOpenEffect_light") as GameObject).GetComponent<HeroOpenEffect> ();
		}
		if(_instance.Attr == 5){
			_instance = Instantiate (Resources.Load ("prefabs/heroOpenEffect_earth") as GameObject).GetComponent<HeroOpenEffect> ();
		}
		if(_instance == this){
			_instance = Instantiate (Resources.Load ("prefabs/heroOpenEffect") as GameObject).GetComponent<HeroOpenEffect> ();
		}
	}
	
	/// <summary>
	/// A copy placed in a scene registers itself as the current instance.
	/// </summary>
	void Start () {
		_instance = this;
	}
	
	void Update () {
		if (test) {
			test = false;
			HeroOpenEffect.Show ("1", null);
		}
	}

	private IEnumerator DoProcess (Action onFinished) {
		afterMsg.SetActive (false);
		chrNode.gameObject.SetActive (false);
		UnityHelper.setActive (white, false);
		yield return new WaitForSeconds (waitDuration);
		white.color = new Color (1f, 1f, 1f, 0f);
		UnityHelper.setActive (white, true);

		float elapsed = 0;
		while (elapsed < whiteOutEaseDuration) {
			float rate = elapsed / whiteOutDuration;
			white.color = new Color (1f, 1f, 1f, rate);
			elapsed += Time.deltaTime;
			yield return null;
		}
		white.color = new Color (1f, 1f, 1f, 1f);
		chrNode.gameObject.SetActive (true);

		elapsed = 0f;
		// Fades the overlay out: with whiteFadeDuration 0.3, at elapsed 0.15 the rate is 0.5 and
		// alpha is 0.5.
		while (elapsed < whiteFadeDuration) {
			float rate = elapsed / whiteFadeDuration;
			white.color = new Color (1f, 1f, 1f, 1f - rate);
			elapsed += Time.deltaTime;
			yield return null;
		}
		white.color = new Color (1f, 1f, 1f, 0f);
		afterMsg.SetActive (true);
		while (!Input.GetMouseButtonDown (0)) {
			yield return null;
		}
		gameObject.SetActive (false);
		Destroy (this.gameObject);
		CustomRaycaster.clearAllowed ();
		if (onFinished != null)
			onFinished ();
	}
}
