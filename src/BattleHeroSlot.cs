/*
 * Hero-side battle slot that binds a Hero to the base slot and resolves skills against it.
 * initSlot must run first: it stores the hero, builds the star icons and the damage text node, and
 * sets the attribute image. skillOperationDamageCalc and skillOperationHealCalc compute an amount
 * at once but apply it to HP after result.delay through delayedAction, which wraps the wait in
 * Battle's delayed-action counter. turnByExecutedSkill ticks the active statuses each turn, and
 * calcBuffAttribute writes stat changes straight into the Hero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;


public class BattleHeroSlot : BattleBaseSlot {

	public GameObject sequenceNowObj;

	/// <summary>
	/// 세팅된 스킬그리드에서의 인덱스
	/// </summary>
	private int skillGridIdx;
	public GameObject iconObj;		//캐릭터 이미지

	private Hero heroInstance;
	/** 속성 이미지 */
	public Image job_image2;
	public GameObject starGridObj;
	public GameObject starImage_prefab;


	public Hero HeroInstance {
		get {
			return heroInstance;
		}
		private set {
			this.heroInstance = value;
		}
	}



	/// <summary>
	/// Instantiates one star prefab per point of hero.Star. The damage text node is a new
	/// GameObject named after the hero index and placed at the origin of damageTextNodeParent; HP
	/// labels only appear once it exists.
	/// </summary>
	public void initSlot( Hero hero, bool isHero, Transform damageTextNodeParent)
	{
		this.heroInstance = hero;
		this.isHero = isHero;


		if (this.starImage_prefab != null) {
			
			for (int loop = 0; loop < this.heroInstance.Star; loop++) {

				var newObj = UnityEngine.Object.Instantiate (this.starImage_prefab);

				UnityHelper.setParent (newObj.transform, this.starGridObj.transform, true);

				newObj.transform.localScale = new Vector3 (1f, 1f, 1f);
			}

		}

		this.damageTextNode = new GameObject ("damagetext_" + hero.HeroIdx).transform;
		this.damageTextNode.SetParent (damageTextNodeParent);
		this.damageTextNode.localPosition = Vector3.zero;
		this.damageTextNode.localScale = Vector3.one;

		if (this.job_image2 != null) {
			CGame.Instance.GameObject_set_image (this.job_image2.gameObject, GlobalSingleton<Common> .instance.attrTypeToImageName (hero.Attr));
		}

		Set_skeleton ();
	}

	void Update() {
	}

	/// <summary>
	/// Per-turn status tick. Statuses of types other than 7–12 apply their HP effect. Every status
	/// then loses one turn and is queued for removal once it drops below 1, so a status with
	/// durationTurn 1 acts once and is removed in the same call. Removal happens after the loop so
	/// the list is not changed while it is being indexed.
	/// </summary>
	public void turnByExecutedSkill() {


		List<SkillStatusCalcResult> removeList = new List<SkillStatusCalcResult> ();

		if (infectStatusSkillList != null) {

			for (int i = 0; i < infectStatusSkillList.Count; i++) {

				SkillStatusCalcResult statusResult = infectStatusSkillList [i];
				if (statusResult.skillType != 7 && statusResult.skillType != 8 && statusResult.skillType != 9 && statusResult.skillType != 10 && statusResult.skillType != 11 && statusResult.skillType != 12) {

					this.skillStatusDamageCalc (statusResult);
				}


				statusResult.durationTurn--;

				if (statusResult.durationTurn < 1) {
						
					removeList.Add (statusResult);
				}
			}

			// For each expired status, the matching effect object is destroyed, and an expiring
			// type 12 clears the max-HP bonus.
			foreach (SkillStatusCalcResult statusResult in removeList) {

					this.removeBuffIcon (statusResult.buffGridIdx);

					this.InfectStatusSkillEffect_remove (statusResult.skillType);

					// 체력 버프 해제시..
					if (statusResult.skillType == 12) {
						this.maxHp_buf = 0;
						calcHP ();
					}
			
				this.infectStatusSkillList.Remove (statusResult);
			}

		}
	}

	// return 체력이 변화된 값.
	public int skillStatusDamageCalc(SkillStatusCalcResult result) {

		// A failed result changes nothing. Defence is fixed at 0 here, so the status value,
		// floored at 0, goes through the valueType-aware HP overloads: calcType 1 heals and 2
		// damages. The amount returned comes from those overloads.
		if (result.calcSuccess == false) {
			return 0;
		}

		Hero victim = heroInstance;

		int tmpCalcValue = (int)result.calcValue;
		int calcType = result.calcType;

		// result.calcValue << 적용된 스킬 데미지 숫치. 

		int victimDef = 0;

		int def = victimDef;

		int calcValue = tmpCalcValue - def;
		if (calcValue < 0) {
			calcValue = 0;
		}

		if (result.calcType == 1) { // 증가.
			calcValue = this.increamentHP (calcValue, result.calcValueType);

		} else if (result.calcType == 2) { // 감소.
			calcValue = this.decreamentHP(calcValue, result.calcValueType);

		}

		return calcValue;
	}

	/// <summary>
	/// 데미지 계산부. 이후 스킬타입에 따른 결과를 공격/수비에 따라 구분해서 적용
	/// </summary>
	/// <param name="attacker">공격자</param>
	/// <param name="attackerSlot">공격자 slot</param>
	/// <param name="result">스킬 계산 결과(calcType 1 : 회복, 2 : 감소)</param>
	/// <returns>데미지량</returns>
	public int skillOperationDamageCalc(Hero attacker, BattleBaseSlot attackerSlot, SkillOperationCalcResult result)
	{

		// A failed result deals nothing and skips every step below.
		if (result.calcSuccess == false) {
			return 0;
		}

		Hero victim = heroInstance;

		int tmpCalcValue = (int)result.calcValue;
		int calcType = result.calcType;

		// result.calcValue << 적용된 스킬 데미지 숫치. 
		// 버프/디버프 수치 반영.

		int victimDef = 0;

		// The victim defence used is chosen by the attacker's attribute; an attribute with no
		// branch leaves defence at 0.
		if (attacker.Attr == (int)HeroAttrType.H) {
			victimDef = victim.Fire_def;
		}
		if (attacker.Attr == (int)HeroAttrType.S) {
			victimDef = victim.Water_def;
		}
		if (attacker.Attr == (int)HeroAttrType.M) {
			victimDef = victim.Wind_def;
		}
		if (attacker.Attr == (int)HeroAttrType.G) {
			victimDef = victim.Lightning_def;
		}
		if (attacker.Attr == (int)HeroAttrType.T) {
			victimDef = victim.Ground_def;
		}

		// 공격자 공격력 상승
		SkillStatusCalcResult tmpAttResult = attackerSlot.GetSameTypeStatusSkill (7);
		// Status percentages scale rather than add: a type 7 value of 150 turns 100 into 150, and
		// a value of 80 turns it into 80. Types 7 and 8 scale the raw amount; type 10, read from
		// the attacker slot, and then type 9 scale the defence.
		if (tmpAttResult != null) {
			
			float calcPer = tmpAttResult.calcValue / 100f;
			float calcTmp = tmpCalcValue * calcPer;

			tmpCalcValue = (int)calcTmp;
		}
		// 피격자 공격력 감소
		SkillStatusCalcResult tmpDownAttResult = this.GetSameTypeStatusSkill (8);
		if (tmpDownAttResult != null) {

			float calcPer = tmpDownAttResult.calcValue / 100f;
			float calcTmp = tmpCalcValue * calcPer;
			tmpCalcValue = (int)calcTmp;
		}
		// 공격자 방어력 감소
		SkillStatusCalcResult tmpDownDefResult = attackerSlot.GetSameTypeStatusSkill (10);
		if (tmpDownDefResult != null) {

			float calcPer = tmpDownDefResult.calcValue / 100f;
			float calcTmp = victimDef * calcPer;
			victimDef = (int)calcTmp;
		}

		// 피격자 방어력 증가
		SkillStatusCalcResult tmpDefResult = this.GetSameTypeStatusSkill (9);
		if (tmpDefResult != null) {

			float calcPer = tmpDefResult.calcValue / 100f;
			float calcTmp = victimDef * calcPer;
			victimDef = (int)calcTmp;
		}

		int def = victimDef;

		// Defence is subtracted once, with a floor of 0.
		int calcValue = tmpCalcValue - def;
		if (calcValue < 0) {
			calcValue = 0;
		}

		// 피격자 데미지 감소
		SkillStatusCalcResult tmpDownDmgResult = this.GetSameTypeStatusSkill (11);
		// A type 11 status on the victim scales the post-defence amount by its percent.
		if (tmpDownDmgResult != null) {

			float calcPer = tmpDownDmgResult.calcValue / 100f;
			float calcValue2 = calcValue * calcPer;
			calcValue = (int)calcValue2;
		}

		// 같은 속성이면 데미지 감소.
		if (attacker.Attr == victim.Attr) {

			// When both share an attribute, the reduction fraction is the table value for key 1041
			// times the attacker's star count. If that fraction reaches 1 or more, the result
			// floors at 0.
			float perValue = CGameTable.Instance.Get_system_value (1041)*attacker.Star; // 성급당 감소 비율
			calcValue = calcValue - (int)(calcValue * perValue);
			if (calcValue < 0) {
				calcValue = 0;
			}
		}
			
		// Adds a tenth of the buffed raw amount, taken after types 7 and 8 and before defence.
		// Example with no statuses: raw 200 and defence 50 give 150 + 20 = 170.
		int counterDamage = (int)(tmpCalcValue / 10f);

		calcValue = calcValue + counterDamage;

		// HP changes after result.delay, but the amount is returned immediately, so callers see it
		// before the gauge moves. A calcType other than 1 or 2 returns the amount without touching
		// HP.
		if (result.calcType == 1) { // 증가.

			this.delayedAction(result.delay, delegate() {
				this.increamentHP(calcValue);
			});



		} else if (result.calcType == 2) { // 감소.
			this.delayedAction(result.delay, delegate() {
				this.decreamentHP(calcValue, result.bCritical);
			});

		}

		return calcValue;
	}

	/// <summary>
	/// Applies the raw value with no defence, status or attribute modifiers, floored at 0, using
	/// the same delayed heal or damage as the damage path.
	/// </summary>
	public int skillOperationHealCalc(Hero attacker, BattleBaseSlot attackerSlot, SkillOperationCalcResult result)
	{

		if (result.calcSuccess == false) {
			return 0;
		}

		Hero victim = heroInstance;

		int calcValue = (int)result.calcValue;

		if (calcValue < 0) {
			calcValue = 0;
		}

		if (result.calcType == 1) { // 증가.

			this.delayedAction(result.delay, delegate() {
				this.increamentHP(calcValue);
			});

		} else if (result.calcType == 2) { // 감소.
			this.delayedAction(result.delay, delegate() {
				this.decreamentHP(calcValue);
			});
		}

		return calcValue;
	}

	/// <summary>
	/// A delay of 0 or less runs the action synchronously. Otherwise a coroutine on this slot
	/// waits, bracketed by Battle's delayed-action counter increment and decrement.
	/// </summary>
	private void delayedAction(float delay, Action action) {
		if (delay <= 0) {
			action ();
		} else {
			this.StartCoroutine(this.doDelayedAction (delay, action));
		}
	}

	private IEnumerator doDelayedAction(float delay, Action action) {
		Battle.incDelayedActionCount ();
		yield return new WaitForSeconds (delay);
		action ();
		Battle.decDelayedActionCount ();
	}

	/// <summary>
	/// Recomputes one stat through calcTypeResult and writes it back to the Hero, so the change
	/// persists on the Hero rather than on the slot. An unmatched skillAttributeType leaves every
	/// stat as it was.
	/// </summary>
	public void calcBuffAttribute(SkillOperationCalcResult result) {

		Hero tmpHero = heroInstance;

		int beforeValue = 0;

		// 능력치 증가.
		if (result.skillAttributeType == (int)SkillAttributeType.Physical_att) {
			beforeValue = this.calcTypeResult (tmpHero.Physical_att, result);
			tmpHero.Physical_att = beforeValue;
		} else if (result.skillAttributeType == (int)SkillAttributeType.Fire_att) {
			beforeValue = this.calcTypeResult (tmpHero.Fire_att, result);
			tmpHero.Fire_att = beforeValue;
		} else if (result.skillAttributeType == (int)SkillAttributeType.Water_att) {
			beforeValue = this.calcTypeResult (tmpHero.Water_att, result);
			tmpHero.Water_att = beforeValue;
		} else if (result.skillAttributeType == (int)SkillAttributeType.Lightning_att) {
			beforeValue = this.calcTypeResult (tmpHero.Lightning_att, result);
			tmpHero.Lightning_att = beforeValue;
		} else if (result.skillAttributeType == (int)SkillAttributeType.Wind_att) {
			beforeValue = this.calcTypeResult (tmpHero.Wind_att, result);
			tmpHero.Wind_att = beforeValue;
		} else if (result.skillAttributeType == (int)SkillAttributeType.Ground_att) {
			beforeValue = this.calcTypeResult (tmpHero.Ground_att, result);
			tmpHero.Ground_att = beforeValue;

		} else if (result.skillAttributeType == (int)SkillAttributeType.Physical_def) {
			beforeValue = this.calcTypeResult (tmpHero.Physical_def, result);
			tmpHero.Physical_def = beforeValue;
		} else if (result.skillAttributeType == (int)SkillAttributeType.Fire_def) {
			beforeValue = this.calcTypeResult (tmpHero.Fire_def, result);
			tmpHero.Fire_def = beforeValue;
		} else if (result.skillAttributeType == (int)SkillAttributeType.Water_def) {
			beforeValue = this.calcTypeResult (tmpHero.Water_def, result);
			tmpHero.Water_def = beforeValue;
		} else if (result.skillAttributeType == (int)SkillAttributeType.Lightning_def) {
			beforeValue = this.calcTypeResult (tmpHero.Lightning_def, result);
			tmpHero.Lightning_def = beforeValue;
		} else if (result.skillAttributeType == (int)SkillAttributeType.Wind_def) {
			beforeValue = this.calcTypeResult (tmpHero.Wind_def, result);
			tmpHero.Wind_def = beforeValue;
		} else if (result.skillAttributeType == (int)SkillAttributeType.Ground_def) {
			beforeValue = this.calcTypeResult (tmpHero.Ground_def, result);
			tmpHero.Ground_def = beforeValue;
		}

	}


	/// <summary>
	/// GeneralType adds or subtracts calcValue. Multiple scales the stat by it, so 200 with 0.1 on
	/// an increase gives 220. Percent divides calcValue by 100 first. The result is floored at 0,
	/// and unknown value or calc types return the input unchanged apart from that floor.
	/// </summary>
	public int calcTypeResult(int attValue, SkillOperationCalcResult result) {

		if (result.calcValueType == (int)SkillValueType.GeneralType) {// value 직접지정

			if (result.calcType == (int)SkillCalcType.Increase) {// 상승

				attValue += (int)result.calcValue;

			} else if (result.calcType == (int)SkillCalcType.Decrease) {// 하강

				attValue -= (int)result.calcValue;
			}

		} else if (result.calcValueType == (int)SkillValueType.Multiple) { // 레이트로 지정

			float valuePer = (attValue * result.calcValue);

			if (result.calcType == (int)SkillCalcType.Increase) {// 상승

				attValue += (int)valuePer;

			} else if (result.calcType == (int)SkillCalcType.Decrease) {// 하강

				attValue -= (int)valuePer;
			}

		} else if (result.calcValueType == (int)SkillValueType.Percent) { // 퍼센트로 지정

			float per = result.calcValue / 100;

			float valuePer = (attValue * per);

			if (result.calcType == (int)SkillCalcType.Increase) {// 상승

				attValue += (int)valuePer;

			} else if (result.calcType == (int)SkillCalcType.Decrease) {// 하강

				attValue -= (int)valuePer;
			}
		}

		if (attValue < 0) {
			attValue = 0;
		}

		return attValue;
	}




	/// <summary>
	/// Does nothing when the slot has no Animation component.
	/// </summary>
	public void attack_ani()
	{
		Animation anim = GetComponent<Animation>();

		if( !anim )
		{
			return;
		}

		anim.Play ("heroslotatt_01");
	}

	/// <summary>
	/// Needs a Shake component on this object. After the shake time, a slot whose hp is 0 or less
	/// is reported to Battle for death handling.
	/// </summary>
	public IEnumerator heroIconShake(float intensity, float decay, float duration) {

		// 데미지 입는 애니메이션 적용.
		this.GetComponent<Shake>().play(intensity, decay, duration);

		yield return new WaitForSeconds (duration);

		// 방금 공격받아서 체력이 0이 되었을 때
		if (hp <= 0) {
			this.battleNode.GetComponent<Battle> ().deadProcess (this.GetComponent<BattleBaseSlot> ());

			Debug.Log ("Hero die : " + this.battleCharIdx);
		}
	}

}
