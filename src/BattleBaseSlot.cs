/*
 * Holds the combat state that every battle slot shares: current and maximum HP with a temporary
 * max-HP bonus, MP, EXP, per-element attack and defence bonuses, and the lists of status and
 * operation skill results now applied. Each HP change clamps the value and then calls calcHP,
 * which pushes the new ratio into the gauge, so the bar follows hp. HP changes also spawn a
 * floating number under damageTextNode when that node exists. Status results are kept at one per
 * skillType, and the parallel list of effect GameObjects is pruned by skill type as statuses run
 * out.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Spine.Unity;

public class BattleBaseSlot : MonoBehaviour {
	
	public Image heroSprite;
	public Text nameLabel;
	public BaseProgress hpGageBar;
	public BossProgress hpBossGageBar;
	public BaseProgress mpGageBar;
	public GameObject skillGrid;
	public GameObject buffGrid;
	public GameObject skillBuffIcon_prefab;

	public GameObject damageLabel_prefab;
	protected Transform damageTextNode;

		
	public GameObject BattleNode{ set{ this.battleNode = value;}}
	protected GameObject battleNode;

	protected int battleIdx;
	public int BattleIdx{set { this.battleIdx = value;} get { return this.battleIdx;} }
		
	protected int haveIdx;
	public int HaveIdx{set { this.haveIdx = value;} get { return this.haveIdx;} }

	protected bool isHero;
	public bool IsHero {
		get {
			return this.isHero;
		}
	}

	protected string battleCharIdx;
	public string BattleCharIdx {
		get {
			return this.battleCharIdx;
		}
		set {
			this.battleCharIdx = value;
		}
	}


	protected int buffGridIdx;
	public int BuffGridIdx{set { this.buffGridIdx = value;} get { return this.buffGridIdx;} }
		
	protected int hp;
	public int Hp{get { return this.hp;} }

	public int maxHp;
	/// <summary>
	/// Extra max HP from a skillType 12 status. It is added to maxHp for both the gauge ratio and
	/// the heal cap, and it is reset to 0 by initHP and when that status expires.
	/// </summary>
	protected int maxHp_buf;

	protected int mp;
	public int Mp{get { return this.mp;} }

	protected int maxMp;

	protected int exp;
	protected int maxExp;

	protected int physical_att_add;
	public int Physical_att_add {
		get {
			return this.physical_att_add;
		}
	}
	protected int physical_def_add;
	public int Physical_def_add {
		get {
			return this.physical_def_add;
		}
	}

	protected int fire_att_add;
	public int Fire_att_add {
		get {
			return this.fire_att_add;
		}
	}
	protected int fire_def_add;
	public int Fire_def_add {
		get {
			return this.fire_def_add;
		}
	}

	protected int water_att_add;
	public int Water_att_add {
		get {
			return this.water_att_add;
		}
	}
	protected int water_def_add;
	public int Water_def_add {
		get {
			return this.water_def_add;
		}
	}

	protected int lightning_att_add;
	public int Lightning_att_add {
		get {
			return this.lightning_att_add;
		}
	}
	protected int lightning_def_add;
	public int Lightning_def_add {
		get {
			return this.lightning_def_add;
		}
	}

	protected int wind_att_add;
	public int Wind_att_add {
		get {
			return this.wind_att_add;
		}
	}
	protected int wind_def_add;
	public int Wind_def_add {
		get {
			return this.wind_def_add;
		}
	}

	protected int ground_att_add;
	public int Ground_att_add {
		get {
			return this.ground_att_add;
		}
	}
	protected int ground_def_add;
	public int Ground_def_add {
		get {
			return this.ground_def_add;
		}
	}


	/// <summary>
	/// Active status results. The list is created lazily, so null means none have been applied yet.
	/// </summary>
	protected List<SkillStatusCalcResult> infectStatusSkillList;

	protected List<SkillOperationCalcResult> infectOperationSkillList;

	/// <summary>
	/// Effect objects shown for statuses. Each must carry a BaseEffect, because lookup and removal
	/// read its SkillType without a null check.
	/// </summary>
	protected List<GameObject> infectStatusSkillEffectList;

	public SkeletonGraphic skeleton;

	/// <summary>
	/// Takes the first SkeletonGraphic among this slot's children, if there is one, and resets its
	/// material tint to opaque white.
	/// </summary>
	public void Set_skeleton()
	{

		skeleton = transform.GetComponentInChildren<SkeletonGraphic> ();

		if (skeleton != null) {
			skeleton.material.color =  new Color32(255, 255, 255, 255);
		}
	}

	/// <summary>
	/// Sets HP and its maximum and clears the max-HP bonus before redrawing, so any earlier bonus
	/// is dropped.
	/// </summary>
	public void initHP(int hpValue, int maxValue) {

		this.hp = hpValue;
		this.maxHp = maxValue;
		this.maxHp_buf = 0;
		this.calcHP ();
	}

	/// <summary>
	/// Converts hp to a 0–1 fill against maxHp + maxHp_buf. For example, hp 150 with maxHp 200 and
	/// a bonus of 100 gives 0.5. An hp at or below 0 gives 0 without dividing. In battle mode 6,
	/// non-hero slots draw on the boss gauge instead of the normal one.
	/// </summary>
	public void calcHP() {
		
		float calcValue = 0f;
		if (hp > 0) {
			calcValue = (float)hp / (float)(maxHp + maxHp_buf);
		}

		if (GlobalSingleton<BattleModeManager>.instance.BattleMode == 6) {
			if (!isHero) {
				this.hpBossGageBar.setProgressPercent (calcValue);
			} else {
				this.hpGageBar.setProgressPercent (calcValue);
			}
		} else {
			this.hpGageBar.setProgressPercent (calcValue);
		}
	}

	/// <summary>
	/// Shows the amount as a floating label, yellow or orange when critical, under damageTextNode,
	/// then lowers hp with a floor of 0 and redraws the gauge. No label is made until
	/// damageTextNode has been assigned.
	/// </summary>
	public void decreamentHP(int decreament, bool critical = false) {

		if (this.damageTextNode) {
			// Moves the shared text node onto this slot before parenting the new label, so the
			// label appears over the slot.
			this.damageTextNode.position = new Vector3(this.transform.position.x, this.transform.position.y, 0);
			GameObject newLabel = (GameObject) GameObject.Instantiate (this.damageLabel_prefab);
			UnityHelper.setParent (newLabel.transform, this.damageTextNode, true);
			newLabel.transform.localPosition = Vector3.zero;
			newLabel.transform.localScale = new Vector3 (1, 1, 1);
			newLabel.GetComponent<Text>().text = string.Empty + decreament;
			newLabel.GetComponent<Text> ().color = new Color32(255, 250, 0, 255);

			if (critical) {
				newLabel.GetComponent<Text> ().color = new Color32(255, 100, 0, 255);
			}
		}
				
		int value = this.hp - decreament;
		if (value <= 0) {
			value = 0;
		}
		this.hp = value;
		calcHP ();
	}

	/// <summary>
	/// valueType 1 and 2 both subtract the amount as given. valueType 3 treats it as a percent of
	/// maxHp, not counting the bonus: 25 with maxHp 400 removes 100. It returns the amount passed
	/// on, before flooring at zero, or 0 without touching hp for any other valueType.
	/// </summary>
	public int decreamentHP(int decrement, int valueType) {

		if (valueType == 1) {
			decreamentHP (decrement);
			return decrement;

		} else if (valueType == 2) {
			decreamentHP (decrement);
			return decrement;

		} else if (valueType == 3) {
			float valuePer = decrement / 100f;
			float calcValue = valuePer * this.maxHp;
			decreamentHP ((int)calcValue);
			return (int)calcValue;
		}

		return 0;

	}
		
	/// <summary>
	/// Shows a green label, then raises hp, capped at maxHp plus the bonus.
	/// </summary>
	public void increamentHP(int increament) {

		if (this.damageTextNode) {
			this.damageTextNode.position = new Vector3(this.transform.position.x, this.transform.position.y, 0);
			GameObject newLabel = (GameObject) GameObject.Instantiate (this.damageLabel_prefab);
			UnityHelper.setParent (newLabel.transform, this.damageTextNode, true);
			newLabel.transform.localPosition = Vector3.zero;
			newLabel.transform.localScale = new Vector3 (1, 1, 1);
			newLabel.GetComponent<Text>().text = string.Empty + increament;
			newLabel.GetComponent<Text> ().color = new Color32(0, 250, 0, 255);
		}

		int value = this.hp + increament;
		if (value > (this.maxHp + this.maxHp_buf)) {
			value = (this.maxHp + this.maxHp_buf);
		}
		this.hp = value;
		calcHP ();
	}

	/// <summary>
	/// Uses the same valueType rules as the decrement overload, with the percent taken from maxHp,
	/// so 10 with maxHp 300 heals 30.
	/// </summary>
	public int increamentHP(int increment, int valueType) {

		if (valueType == 1) {
			increamentHP (increment);
			return increment;

		} else if (valueType == 2) {
			increamentHP (increment);
			return increment;

		} else if (valueType == 3) {
			float valuePer = increment / 100f;
			float calcValue = valuePer * this.maxHp;
			increamentHP ((int)calcValue);
			return (int)calcValue;
		}

		return 0;

	}

	/// <summary>
	/// Unlike initHP, there is no bonus to reset here.
	/// </summary>
	public void initMP(int mpValue, int maxValue) {
		
		this.mp = mpValue;
		this.maxMp = maxValue;
		this.calcMP ();
	}

	/// <summary>
	/// EXP is floored at 0 and no display is updated.
	/// </summary>
	public void decreamentEXP(int decreament) {

		int value = this.exp - decreament;
		if (value < 0) {
			value = 0;
		}
		this.exp = value;
	}

	/// <summary>
	/// Uses the same valueType scheme as the HP overloads, with the percent taken from maxExp, but
	/// returns nothing.
	/// </summary>
	public void decreamentEXP(int decrement, int valueType) {

		if (valueType == 1) {
			decreamentEXP (decrement);

		} else if (valueType == 2) {
			decreamentEXP (decrement);

		} else if (valueType == 3) {
			float valuePer = decrement / 100f;
			float calcValue = valuePer * this.maxExp;
			decreamentEXP ((int)calcValue);
		}
	}

	/// <summary>
	/// EXP is capped at maxExp.
	/// </summary>
	public void increamentEXP(int increament) {

		int value = this.exp + increament;
		if (value > this.maxExp) {
			value = this.maxExp;
		}
		this.exp = value;
	}

	public void increamentEXP(int increment, int valueType) {

		if (valueType == 1) {
			increamentEXP (increment);

		} else if (valueType == 2) {
			increamentEXP (increment);

		} else if (valueType == 3) {
			float valuePer = increment / 100f;
			float calcValue = valuePer * this.maxExp;
			increamentEXP ((int)calcValue);
		}
	}

	/// <summary>
	/// Fill ratio mp / maxMp for the MP gauge. An mp at or below 0 gives 0.
	/// </summary>
	public void calcMP() {

		float calcValue = 0f;
		if (mp > 0) {
			calcValue = (float)mp / (float)maxMp;
		}
		this.mpGageBar.setProgressPercent (calcValue);
	}

	public void focusSlot() {
	}

	public void unFocusSlot() {
	}

	/// <summary>
	/// Replaces any existing status of the same skillType with the new result, so a reapplied
	/// status resets instead of stacking. A type 12 result sets the max-HP bonus to its calcValue
	/// and redraws the gauge, but current hp is not raised. The slot's buffGridIdx is stamped onto
	/// the result.
	/// </summary>
	public void InfectStatusSkill_add(SkillStatusCalcResult result) {

		if (this.infectStatusSkillList == null) {
			this.infectStatusSkillList = new List<SkillStatusCalcResult> ();
		}

		SkillStatusCalcResult tmpSame = GetSameTypeStatusSkill(result.skillType);

		if (tmpSame != null) {
			this.infectStatusSkillList.Remove (tmpSame);
		}

		this.infectStatusSkillList.Add (result);

		if (result.skillType == 12) {
			this.maxHp_buf = (int)result.calcValue;
			calcHP ();
		}

		result.buffGridIdx = this.buffGridIdx;// skillBuffIcon 대응용
	}

	/// <summary>
	/// Returns the first status whose skillType matches, or null when none matches or the list was
	/// never created. Damage calculation calls this on both the attacker slot and the victim slot.
	/// </summary>
	public SkillStatusCalcResult GetSameTypeStatusSkill(int iType) {

		if (infectStatusSkillList == null) {
			return null;
		}

		foreach (SkillStatusCalcResult statusResult in infectStatusSkillList) {

			if (statusResult.skillType == iType) {
				return statusResult;
			}
		}

		return null;
	}

	public bool isCountAttInfectStatusSkill() {

		if (infectStatusSkillList == null) {
			return false;
		}

		foreach (SkillStatusCalcResult statusResult in infectStatusSkillList) {

			// 카운터 타입이면.
			if (statusResult.skillType == 6) {
				return true;
			}
		}

		return false;
	}


	/// <summary>
	/// Effects are appended with no duplicate check; removal by type takes them out one at a time.
	/// </summary>
	public void InfectStatusSkillEffect_add(GameObject effectObj) {

		if (this.infectStatusSkillEffectList == null) {
			this.infectStatusSkillEffectList = new List<GameObject> ();
		}
			
		this.infectStatusSkillEffectList.Add (effectObj);

	}

	/// <summary>
	/// Matches on the BaseEffect attached to each effect object, not on the status list.
	/// </summary>
	public bool isSameTypeStatusEffect(int iType) {

		if (infectStatusSkillEffectList == null) {
			return false;
		}

		foreach (GameObject effectObj in infectStatusSkillEffectList) {

			BaseEffect baseEffect = effectObj.GetComponent<BaseEffect> ();
			if (baseEffect.SkillType == iType) {
				return true;
			}
		}

		return false; 
	}

	/// <summary>
	/// For each skillType 1 to 12 that has no remaining status entry, removes one effect object of
	/// that type, so visuals for expired statuses are cleared. Types outside 1–12 are not pruned
	/// here, and only the first matching effect per type is removed per call.
	/// </summary>
	public void turnByRemoveStatusSkillEffect() {
		if (infectStatusSkillList == null) {
			return;
		}

		for (int loopType = 1; loopType < 13; loopType++) {
			bool isSkillStatus = true;
			foreach (SkillStatusCalcResult statusResult in infectStatusSkillList) {
				if (statusResult.skillType == loopType) {
					isSkillStatus = false;
				}
			}
			if (isSkillStatus) {
				this.InfectStatusSkillEffect_remove (loopType);
			}
		}
	}

	/// <summary>
	/// Removes and destroys only the first effect object whose BaseEffect.SkillType matches; if
	/// none matches, nothing changes. A null list is created so the loop can run.
	/// </summary>
	public void InfectStatusSkillEffect_remove(int skillType) {

		if (this.infectStatusSkillEffectList == null) {
			this.infectStatusSkillEffectList = new List<GameObject> ();
		}

		bool isExistRemove = false;
		int existRemoveIdx = 0;
		BaseEffect baseEffect = null;
		for(int loopIdx=0; loopIdx < this.infectStatusSkillEffectList.Count; loopIdx++) {


			baseEffect = this.infectStatusSkillEffectList [loopIdx].GetComponent<BaseEffect>();

			if (baseEffect.SkillType == skillType) {
				isExistRemove = true;
				existRemoveIdx = loopIdx;
				break;
			}

		}

		if (isExistRemove) {

			this.infectStatusSkillEffectList.RemoveAt (existRemoveIdx);
			// baseEffect still points at the matched element, because the loop breaks on it.
			Destroy(baseEffect.gameObject);

		}

	}

	/// <summary>
	/// True if a status of type 1 or 2 is active. As a side effect, creates the list when it is
	/// null.
	/// </summary>
	public bool isTurnPassInfectStatusSkill() {

		if (infectStatusSkillList == null) {
			this.infectStatusSkillList = new List<SkillStatusCalcResult> ();
		}

		foreach (SkillStatusCalcResult statusResult in infectStatusSkillList) {

			if (statusResult.skillType == 1) {
				return true;
			}
			if (statusResult.skillType == 2) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Operation results are appended without replacing same-type entries, unlike status results.
	/// </summary>
	public void addInfectOperationSkill(SkillOperationCalcResult result) {

		if (this.infectOperationSkillList == null) {
			this.infectOperationSkillList = new List<SkillOperationCalcResult> ();
		}

		this.infectOperationSkillList.Add (result);

		result.buffGridIdx = this.buffGridIdx;// skillBuffIcon 대응용
	}

	public void removeBuffIcon(int buffGridIdx) {


	}
}
