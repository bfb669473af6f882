/*
 * Enemy battle slot built on the hero slot, adding a target button and code-driven motion. Start
 * loads the shared motion settings from the prefabs/battle/_ani resource and starts a loop that
 * calls changeMotion every three seconds while the slot is idle. changeMotion picks the damage or
 * attack settings. playAni then either hands a shake to iTween or stores the settings, so that
 * Update moves position and scale along their curves until the duration ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;

public class BattleEnemySlot : BattleHeroSlot {

	public GameObject gageNode;
	public Image attr_image;

	public Button targetBtnObj;

	private int positionType;
	public int PositionType {
		get {
			return this.positionType;
		}
		set{ 
			this.positionType = value;
		}
	}

	public TargetButton targetBtn{ get; set;}

	public GameObject enemyNodeObj;
	public GameObject animNodeObj;				//애니

	private BattleEnemyAni _ani;				//애니 조정용
	private BattleEnemyAni.Ani playing;			//애니 조정용

	/// <summary>
	/// Multiplies the current scale instead of setting it, so calls compound: 2 and then 2 again
	/// leaves the node at four times its size.
	/// </summary>
	public void resetImageSizePos(float sizeScale = 1f) {

		Vector3 initScale = this.enemyNodeObj.transform.localScale;

		initScale = initScale * sizeScale;

		// 애니 사이즈 조정
		this.enemyNodeObj.transform.localScale = initScale;
	}

	void Start() {

		_ani = Resources.Load<GameObject> ("prefabs/battle/_ani").GetComponent<BattleEnemyAni> ();

		StartCoroutine (animationProcess ());
	}

	void Update() {

		playAni_update ();
	}

	public void showTargetBtn() {
		this.targetBtnObj.gameObject.SetActive (true);
	}

	public void hideTargetBtn() {
		this.targetBtnObj.gameObject.SetActive (false);
	}

	IEnumerator animationProcess() {

		while (true) {
			
			yield return new WaitForSeconds(3);

			// With ANISTAND, changeMotion only reassigns the state and plays nothing.
			if (animState == ANISTAND) {
				this.changeMotion(animState);
			}
		}
	}

	#region 애니메이션

	float anitime;
	int animState;

	const int ANISTAND = 0;
	const int ANIATTACK = 1;
	const int ANIDAMAGE = 2;

	public void changeMotion(int animType) {

		animState = animType;
		if (animType == ANIDAMAGE) {

			playAni (_ani.damage);

		} else if (animType == ANIATTACK) {

			playAni (_ani.attack);
		}
	}

	/// <summary>
	/// Resets the elapsed time. A shake is handed to iTween, and playing is then cleared so the
	/// curve update does not also move the slot.
	/// </summary>
	void playAni( BattleEnemyAni.Ani ani ){

		playing = ani;
		anitime = 0;
		if (playing != null && playing.shake) {
			iTween.ShakePosition(this.gameObject, iTween.Hash("amount", playing.pos_size, "time", playing.duration, "islocal", true));
			playing = null;
		}
	}
	/// <summary>
	/// Normalises elapsed time to 0–1: with duration 0.5, the curves are sampled at 0.5 after 0.25
	/// s. Position and scale are set absolutely from the curves, and playing clears once time
	/// reaches 1.
	/// </summary>
	void playAni_update(){
		// Pos Calc
		if (playing != null) {
			anitime += Time.deltaTime;
			float time = Mathf.Clamp01 (anitime / playing.duration);
			Vector3 pos = ((playing.pos_curve.Evaluate (time)) * playing.pos_size);
			this.transform.localPosition = pos;
			Vector3 scale = ((playing.scale_curve.Evaluate(time)) * playing.scale_size);
			this.transform.localScale = scale;

			if (time >= 1f) {
				playing = null;
			}
		}
	}

	/// <summary>
	/// Plays the Damage clip, tints the renderer red for 0.1 s, waits one clip length, returns to
	/// idle, and reports death to Battle if hp has reached 0.
	/// </summary>
	IEnumerator damageMotion() {

		Animation anim = this.animNodeObj.GetComponent<Animation>();

		AnimationClip clip = anim.GetClip("Damage");
		anim.Play(clip.name);

		// 데미지 애니가 끝난다 하여도 전투가 끝나지 않은 상황이 있어서 체크를 해줘야 한다..
		this.animNodeObj.gameObject.GetComponentInChildren<Renderer>().material.color = new Color32(255, 50, 50, 255);

		yield return new WaitForSeconds(0.1f);

		this.animNodeObj.gameObject.GetComponentInChildren<Renderer>().material.color = new Color32(255, 255, 255, 255);

		yield return new WaitForSeconds(anim.clip.length);

		this.changeMotion(ANISTAND);

		// 방금 공격받아서 체력이 0이 되었을 때
		if (this.hp <= 0) {				
			this.battleNode.GetComponent<Battle> ().deadProcess (this.GetComponent<BattleBaseSlot> ());

			Debug.Log ("enemy die : " + this.battleCharIdx);
		}
	}

	IEnumerator attackMotion() {

		Animation anim = this.animNodeObj.GetComponent<Animation>();

		AnimationClip clip = anim.GetClip("Attack");
		anim.Play(clip.name);

		yield return new WaitForSeconds(anim.clip.length);

		this.changeMotion(ANISTAND);

	}
	#endregion

}
