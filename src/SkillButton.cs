/*
 * Skill button that fills its label from the skill data table and shows a description popup while
 * pressed. Start reads the skill row for SkillIdx, so EquipSkill must be assigned before then. A
 * press plays the skill sound and shows Battle's description panel, resized to fit the text;
 * release hides it. BattleObj must be set before any press.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SkillButton : MonoBehaviour , IPointerDownHandler, IPointerUpHandler {
	
	public Text skillNameLabel;
	public Image skillImage;

	GameObject battleObj;
	public GameObject BattleObj{set { this.battleObj = value;} }

	public EquipSkill EquipSkill;

	public string SkillIdx {
		get {
			return this.EquipSkill.SkillIdx;
		}
	}

	private int slotIdx;
	public int SlotIdx {
		get {
			return this.slotIdx;
		}
		set {
			this.slotIdx = value;
		}
	}
		
	private string skillBtnSound;
	private string skillDesc;
	public string SkillDesc {
		get {
			return this.skillDesc;
		}
	}

	void Start () {

		// Column 5 of the row is the sound name and column 1 is the display name.
		List<string> skillInfo = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.SkillListSequence_dic, this.SkillIdx);
		this.skillBtnSound = skillInfo [5];
		this.skillNameLabel.text = skillInfo [1];

		this.skillDesc = this.EquipSkill.SkillDesc + "\n\n" + this.EquipSkill.operDesc;
	}

	public void OnPointerDown( PointerEventData eventData ){

		SoundManager.instance.PlaySound (this.skillBtnSound);

		// An object without a Battle component skips the popup, after the sound has already
		// played.
		if (this.battleObj.GetComponent<Battle> () == null) {
			return;
		}


		var skillDescObjScript = this.battleObj.GetComponent<Battle> ().skilDescObj;
		var skillDescLabelScript = this.battleObj.GetComponent<Battle> ().skillDescLabel;

		skillDescObjScript.SetActive (true);

		// Only padding.y is used: the panel keeps its width, and its height becomes the text's
		// preferred height plus 30.
		Vector2 padding = new Vector2 (40, 30);
		skillDescLabelScript.text = this.skillDesc;
		RectTransform userRTran = skillDescObjScript.GetComponent<RectTransform> ();
		float width = userRTran.rect.width;
		float height = skillDescLabelScript.preferredHeight + padding.y;
		Vector2 setSize = new Vector2 (width, height);
		GUIHelper.setSize (userRTran, setSize);
	}

	public void OnPointerUp( PointerEventData eventData ){

		if (this.battleObj.GetComponent<Battle> () == null) {
			return;
		}

		this.battleObj.GetComponent<Battle> ().skilDescObj.SetActive(false);

	}
}
