/*
 * Runs a one-on-one PvP fight between kPvpMain.MyHero and kPvpMain.OpHero. Setup builds two slot
 * objects from PvpSlot_prefab. Battle_start then plays a 13-second intro while a parallel
 * coroutine waits the same time before arming isBattleStart. From then Update resolves the fight:
 * turns alternate by rotating battleSequenceList, and Damage_calc subtracts HP using
 * Damage_calc_get and addAttackerValueToOperationSkill. Battle_end_check stops the loop once a
 * hero is at 0 HP, applies the level-gap HP cost on a win and hands the result to kPvpResult.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PvpBattle : MonoBehaviour 
{
	public PvpMain	kPvpMain;
	public PvpShop	kPvpShop;
	public PvpResult kPvpResult;

	public GameObject Player1Node;
	public GameObject Player2Node;

	public Slider 	Player1_HP;
	public Slider 	Player2_HP;

	public Image 	Player1_attr;
	public Image 	Player2_attr;

	public GameObject PvpSlot_prefab;
	/// <summary>
	/// Fixed order: index 0 is the player's slot and index 1 the opponent's. The intro coroutine
	/// shakes both heroes by these indices.
	/// </summary>
	private List<BattlePvpSlot> 	battleHeros; 
	private int 					_battleindex;
	/// <summary>
	/// Turn order: the front entry attacks and the second entry is hit. Battle_next_player rotates
	/// it, so with two entries each rotation swaps them.
	/// </summary>
	private List<GameObject> 		battleSequenceList;
	/// <summary>
	/// Must equal battleSequenceList[0], because Battle_next_player re-appends it after removing
	/// the front entry.
	/// </summary>
	private GameObject				curBattleObj;
	private BattlePvpSlot			curBattleHero;	
	private GameObject				otherBattleObj;
	private BattlePvpSlot			otherBattleHero;	
	public GameObject				castingEffNode; 

#region variable
	/// <summary>
	/// Gates the Update loop. It is set after the intro delay and cleared by Battle_end_check when
	/// a hero falls.
	/// </summary>
	private bool 					isBattleStart 			= false;
	/// <summary>
	/// isHeroAction and isNextSequence hold Battle_play_process off while a timed skill or turn
	/// switch is still running.
	/// </summary>
	private bool					isHeroAction 			= false;
	private bool 					isNextSequence			= false;
    
	private MyPlayer 				kPlayer;
	private EquipSkill				selectSkill;
#endregion    
#region prepare
	/// <summary>
	/// The lists are created here, so Battle_init and Battle_start need Setup to have run first.
	/// </summary>
	public void Setup()
	{
		kPlayer = CGame.Instance.GetPlayer();
        
		battleSequenceList = new List<GameObject>();
		battleSequenceList.Clear();
        
		battleHeros = new List<BattlePvpSlot>();
		battleHeros.Clear();
        
		Battle_init();
	}

	private void Battle_init()
	{
		print("Battle_init");

		_battleindex 	= 0;
		isBattleStart 	= false;
		isHeroAction 	= false;
		isNextSequence 	= false;
		
		// Removes slots left from an earlier fight, so each node holds a single hero.
		CGame.Instance.GameObject_del_child(Player1Node);
		CGame.Instance.GameObject_del_child(Player2Node);	
		kPvpResult.gameObject.SetActive(false);

		_battleindex = 0;
		
		// Slot 0 goes under Player1Node for MyHero and gets Player1_HP and Player1_attr.
		GameObject				heroObj 	= Instantiate(PvpSlot_prefab) as GameObject;
		UnityHelper.setParent(heroObj.transform, Player1Node.transform, true);
		heroObj.transform.localScale 			= Vector3.one;
		heroObj.name 							= "hero_" + _battleindex;
		battleSequenceList.Add(heroObj);
		
		BattlePvpSlot 		battleHero 			= heroObj.GetComponent<BattlePvpSlot>();
		battleHero.BattleIdx 					= _battleindex;
		battleHero.job_image2					= Player1_attr;
		battleHero.m_hpbar						= Player1_HP;		
		battleHero.initSlot(kPvpMain.MyHero, true);
		CGame.Instance.HeroImage_set(kPvpMain.MyHero, battleHero.heroData.transform);
		battleHeros.Add(battleHero);
		
		_battleindex++;
		
		GameObject				heroObj2 	= Instantiate(PvpSlot_prefab) as GameObject;
		UnityHelper.setParent(heroObj2.transform, Player2Node.transform, true);
		heroObj2.transform.localScale 			= Vector3.one;
		heroObj2.name 							= "hero_" + _battleindex;
		battleSequenceList.Add(heroObj2);
		
		BattlePvpSlot 		battleHero2 		= heroObj2.GetComponent<BattlePvpSlot>();
		battleHero2.BattleIdx 					= _battleindex;	
		battleHero2.job_image2					= Player2_attr;
		battleHero2.m_hpbar						= Player2_HP;			
		battleHero2.initSlot(kPvpMain.OpHero, false);
		CGame.Instance.HeroImage_set(kPvpMain.OpHero, battleHero2.heroData.transform);
		battleHeros.Add(battleHero2);
		
		print("ap " + battleHeros[0].HeroInstance.getAttackValue());
		print("hp " + battleHeros[0].HeroInstance.Hp + " / " + battleHeros[0].HeroInstance.MaxHp);
		print("ap " + battleHeros[1].HeroInstance.getAttackValue());
		print("hp " + battleHeros[1].HeroInstance.Hp + " / " + battleHeros[1].HeroInstance.MaxHp);
		

		kPvpShop.Setup();
	}       
#endregion    
#region battle
	/// <summary>
	/// Both coroutines start together. The display steps wait 6+2+2+2+1 = 13 seconds in total,
	/// which is the delay passed to the process coroutine, so fighting begins after the intro.
	/// </summary>
	public void Battle_start()
	{
		StartCoroutine(Battle_start_display());	
		StartCoroutine(Battle_start_process(13.0f));
	}	
	
	IEnumerator Battle_start_display()
	{	
		yield return new WaitForEndOfFrame();

		string ef_cast_my = string.Empty;
		string ef_cast_op = string.Empty;

		string ef_skill_my = string.Empty;
		string ef_skill_op = string.Empty;
		
		// Attr 1 to 5 picks the effect name; any other value leaves the name empty.
		if(kPvpMain.MyHero.Attr == 1) { ef_cast_my = "effect4_castingeffect_fire";}
		if(kPvpMain.MyHero.Attr == 2) { ef_cast_my = "effect4_castingeffect_water";}
		if(kPvpMain.MyHero.Attr == 3) { ef_cast_my = "effect4_castingeffect_wind";}
		if(kPvpMain.MyHero.Attr == 4) { ef_cast_my = "effect4_castingeffect_light";}
		if(kPvpMain.MyHero.Attr == 5) { ef_cast_my = "effect4_castingeffect_earth";}

		if(kPvpMain.OpHero.Attr == 1) { ef_cast_op = "effect4_castingeffect_fire";}
		if(kPvpMain.OpHero.Attr == 2) { ef_cast_op = "effect4_castingeffect_water";}
		if(kPvpMain.OpHero.Attr == 3) { ef_cast_op = "effect4_castingeffect_wind";}
		if(kPvpMain.OpHero.Attr == 4) { ef_cast_op = "effect4_castingeffect_light";}
		if(kPvpMain.OpHero.Attr == 5) { ef_cast_op = "effect4_castingeffect_earth";}
		
		if(kPvpMain.MyHero.Attr == 1) { ef_skill_my = "effect4_pvp_fire";}
		if(kPvpMain.MyHero.Attr == 2) { ef_skill_my = "effect4_pvp_water";}
		if(kPvpMain.MyHero.Attr == 3) { ef_skill_my = "effect4_pvp_wind";}
		if(kPvpMain.MyHero.Attr == 4) { ef_skill_my = "effect4_pvp_light";}
		if(kPvpMain.MyHero.Attr == 5) { ef_skill_my = "effect4_pvp_earth";}

		if(kPvpMain.OpHero.Attr == 1) { ef_skill_op = "effect4_pvp_fire";}
		if(kPvpMain.OpHero.Attr == 2) { ef_skill_op = "effect4_pvp_water";}
		if(kPvpMain.OpHero.Attr == 3) { ef_skill_op = "effect4_pvp_wind";}
		if(kPvpMain.OpHero.Attr == 4) { ef_skill_op = "effect4_pvp_light";}
		if(kPvpMain.OpHero.Attr == 5) { ef_skill_op = "effect4_pvp_earth";}
		
		CGame.Instance.EffectStart("effect4_battlestart", 6.0f, castingEffNode.transform);
		yield return new WaitForSeconds(6.0f);
		
		GameObject go = CGame.Instance.EffectStart(ef_cast_my, 2.0f, castingEffNode.transform);
		CastingEffect casting = go.GetComponent<CastingEffect>();
		casting.init(kPvpMain.MyHero.HeroIdx, kPvpMain.MyHero.HeroName, string.Empty);
		yield return new WaitForSeconds(2.0f);

		go = CGame.Instance.EffectStart(ef_cast_op, 2.0f, castingEffNode.transform);
		casting = go.GetComponent<CastingEffect>();
		casting.init(kPvpMain.OpHero.HeroIdx, kPvpMain.OpHero.HeroName, string.Empty);
		yield return new WaitForSeconds(2.0f);

		// Each hero's skill effect plays on the other hero's node.
		CGame.Instance.EffectStart(ef_skill_my, 4.0f, Player2Node.transform);
		CGame.Instance.EffectStart(ef_skill_op, 4.0f, Player1Node.transform);
		yield return new WaitForSeconds(2.0f);

		StartCoroutine(battleHeros[0].heroIconShake(6.0f, 0.01f, 1.0f));
		StartCoroutine(battleHeros[1].heroIconShake(6.0f, 0.01f, 1.0f));
		
		yield return new WaitForSeconds(1.0f);		
	}
	
	/// <summary>
	/// Points cur and other at the list's first and second entries, then waits one more second
	/// before arming isBattleStart. This way the Update loop never reads unset slots.
	/// </summary>
	IEnumerator Battle_start_process(float _delay)
	{		
		yield return new WaitForSeconds(_delay);
		
		print("Battle_start");
		
		curBattleObj 	= battleSequenceList[0];
		curBattleHero 	= curBattleObj.GetComponent<BattlePvpSlot>();
		otherBattleObj 	= battleSequenceList[1];
		otherBattleHero 	= otherBattleObj.GetComponent<BattlePvpSlot>();
		
		yield return new WaitForSeconds(1.0f);		
		
		isBattleStart = true;
	}
    
	/// <summary>
	/// Timed turn switch: isNextSequence keeps Battle_play_process idle during the delay, and the
	/// rotation matches the immediate overload below.
	/// </summary>
	IEnumerator Battle_next_player(float _delay)
	{
		isNextSequence = true;
		yield return new WaitForSeconds(_delay);
		
		battleSequenceList.RemoveAt(0);
		battleSequenceList.Add(curBattleObj);
		
		curBattleObj 		= battleSequenceList[0];
		curBattleHero 		= curBattleObj.GetComponent<BattlePvpSlot>();
		otherBattleObj 		= battleSequenceList[1];
		otherBattleHero		= otherBattleObj.GetComponent<BattlePvpSlot>();	
		
		isNextSequence = false;		
	}
	
	/// <summary>
	/// Moves the current attacker to the back; with two entries the attacker and the defender swap
	/// roles.
	/// </summary>
	private void Battle_next_player()
	{		
		battleSequenceList.RemoveAt(0);
		battleSequenceList.Add(curBattleObj);
		
		curBattleObj 		= battleSequenceList[0];
		curBattleHero 	= curBattleObj.GetComponent<BattlePvpSlot>();
		otherBattleObj 	= battleSequenceList[1];
		otherBattleHero	= otherBattleObj.GetComponent<BattlePvpSlot>();	
	}

	/// <summary>
	/// Checks slots in turn order and ends on the first one with HP at or below 0. If that slot is
	/// not the player's (isHero false), the player wins but loses a share of MaxHp chosen by the
	/// level gap between MyHero and kPlayer.kPvpHeroInfo. If that loss drops MyHero to 0 or less,
	/// the result becomes lose. Returns true after clearing isBattleStart and starting
	/// Battle_end_process.
	/// </summary>
	private bool Battle_end_check()
	{
		foreach(GameObject go in battleSequenceList)
		{
			BattlePvpSlot battle = go.GetComponent<BattlePvpSlot>();

			string result = string.Empty;
			
			if(battle.HeroInstance.Hp <= 0)
			{
				print("Battle_end_check --- die " + battle.BattleIdx);
				if(battle.isHero == false)
				{
					result = "win";
					print(string.Empty + kPvpMain.MyHero.Hp);
					int player1_level = kPvpMain.MyHero.Level;
					print("player1_level : " + kPvpMain.MyHero.Level);
					int player2_level = kPlayer.kPvpHeroInfo.kHeroInfo.level_cur;
					print("player2_level : " + kPlayer.kPvpHeroInfo.kHeroInfo.level_cur);
					int calc_level = 0;		
					calc_level = player1_level - player2_level;
					print("calc_level : " + calc_level);

					// The gap counts in both directions. Unity's integer Random.Range excludes its
					// maximum, so the cost is 3–4% at a gap of 31 or more, 5–8% at 21–30, 7–11% at
					// 11–20 and 10–14% below 11.
					if (calc_level >= 31 || calc_level <= -31)
					{
						int per = Random.Range(3, 5);		
						float box = per * .01f;
						print("penalty : " + box);
						// Example: gap 5, per 12 and MaxHp 1000 give box 0.12, so Hp falls by
						// about 120, with the int cast dropping any fraction.
						kPvpMain.MyHero.Hp = kPvpMain.MyHero.Hp - (int)((kPvpMain.MyHero.MaxHp) * box);
						print("maxHP" + kPvpMain.MyHero.MaxHp);
						print((box * 100f) + "퍼 작동 : " + kPvpMain.MyHero.Hp);
						if (kPvpMain.MyHero.Hp <= 0)
						{
							result = "lose";
						}

					}
					else if (calc_level >= 21 || calc_level <= -21)
					{
						int per = Random.Range(5, 9);
						float box = per * .01f;
						print("penalty : " + box);
						kPvpMain.MyHero.Hp = kPvpMain.MyHero.Hp - (int)(( kPvpMain.MyHero.MaxHp) * box);
						print("maxHP" + kPvpMain.MyHero.MaxHp);
						print((box * 100f) + "퍼 작동 : " + kPvpMain.MyHero.Hp);
						if (kPvpMain.MyHero.Hp <= 0)
						{
							result = "lose";
						}

					}
					else if (calc_level >= 11 || calc_level <= -11)
					{
						int per = Random.Range(7, 12);
						float box = per * .01f;
						print("penalty : " + box);
						kPvpMain.MyHero.Hp = kPvpMain.MyHero.Hp - (int)((kPvpMain.MyHero.MaxHp) * box);
						print("maxHP" + kPvpMain.MyHero.MaxHp);
						print((box*100f) + "퍼 작동 : " + kPvpMain.MyHero.Hp);
						if (kPvpMain.MyHero.Hp <= 0)
						{
							result = "lose";
						}
					}
					else
					{	
						int per = Random.Range(10, 15);
						float box = per * .01f;
						print("penalty : " + box);
						kPvpMain.MyHero.Hp = kPvpMain.MyHero.Hp - (int)((kPvpMain.MyHero.MaxHp) * box);
						print("maxHP" + kPvpMain.MyHero.MaxHp);
						print((box * 100f) + "퍼 작동 : " + kPvpMain.MyHero.Hp);
						if (kPvpMain.MyHero.Hp <= 0)
						{
							result = "lose";
							
						}
						
					}
				}
				else
				{
					result = "lose";
				}
				isBattleStart = false;
				StartCoroutine(Battle_end_process(result, 0.1f));
				return true;
			}
		}	
		
		return false;
	}
	
	IEnumerator Battle_end_process(string _result, float _delay)
	{
		yield return new WaitForSeconds(_delay);
		print("Battle_end --- " + _result);

		yield return new WaitForSeconds(1.0f);

		kPvpResult.Setup(_result);	
	}
#endregion    
	void Update()
	{
		Battle_play_process_quick();
	}

	/// <summary>
	/// Runs the whole fight within one frame. Each pass checks for a fallen hero, lets the front
	/// hero hit the second, then swaps turns, until Battle_end_check returns true.
	/// </summary>
	private void Battle_play_process_quick()
	{
		if(isBattleStart == false)
			return;

		while(isBattleStart)
		{
			if(Battle_end_check())
				return;
            
			Damage_calc(curBattleHero, otherBattleHero);
            
			Battle_next_player();
		}
	}
	
	/// <summary>
	/// Timed variant: a call starts a Skill_process only when all the flags and curBattleObj allow
	/// it.
	/// </summary>
	private void Battle_play_process()
	{
		if(isBattleStart == false)
			return;

		if(isHeroAction == true)
			return;

		if(isNextSequence == true)
			return;

		if(curBattleObj == null)
			return;
		
		if(Battle_end_check())
			return;

		isHeroAction = true;
		StartCoroutine(Skill_process(1.0f));
	}
	
	/// <summary>
	/// Sequence: wait 1 s, play the animation and effect, wait 2 s, apply damage, wait 2 s, release
	/// isHeroAction, then switch turns after another second.
	/// </summary>
	IEnumerator Skill_process(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		
		Player_focus();
		Skill_start();
		
		yield return new WaitForSeconds(2.0f);
		
		Skill_Damage(curBattleHero, otherBattleHero);
			
		yield return new WaitForSeconds(2.0f);

		isHeroAction = false;
		
		StartCoroutine(Battle_next_player(1.0f));
	}
	
	private void Player_focus()
	{
	}  

	private void Skill_start()
	{
		print("skill start --- " + curBattleHero.HeroInstance.HeroName);
		curBattleHero.attack_ani();
		
		// The effect is parented to the attacker and centred in x and y, keeps its own z, and is
		// destroyed after 2 seconds.
		GameObject go = Instantiate(Resources.Load<GameObject>("prefabs/Eff_Equip_Enhance_Succe")) as GameObject;
		go.transform.parent = curBattleObj.transform;
		go.transform.localPosition = new Vector3(0, 0, go.transform.position.z);
		go.transform.localScale = Vector3.one;
		Destroy(go, 2.0f);
	}
	
	private void Skill_Damage(BattlePvpSlot skillerSlot, BattlePvpSlot skilleeSlot)
	{
		Damage_calc(skillerSlot, skilleeSlot);

		CGame.Instance.GameObject_spawn("prefabs/Eff_Equip_Enhance_Fail", otherBattleObj.transform, 2.0f);
		StartCoroutine(otherBattleHero.heroIconShake(10.0f, 0.0f, 0.5f));
	}
	
	private void Damage_calc(BattlePvpSlot skillerSlot, BattlePvpSlot skilleeSlot)
	{
		Hero skiller = skillerSlot.HeroInstance;
		Hero skillee = skilleeSlot.HeroInstance;
		
		print(skiller.HeroName + " ---------> " + skillee.HeroName);

		int value = Damage_calc_get(skillerSlot, skilleeSlot);

		// The 30% bonus checks curBattleHero, the front of the turn order, and applies when
		// MyHero_buf_ap is non-zero; for example, 100 becomes 130.
		if(curBattleHero.isHero == true && kPvpMain.MyHero_buf_ap != 0)
			value += (int)(value * 0.3f);

		skillee.Hp -= value;
		// HP never goes below 0, so Battle_end_check's <= 0 test catches a fallen hero.
		if(skillee.Hp < 0)
			skillee.Hp = 0;
	}


	/// <summary>
	/// Builds the attack from the hero's first equipped skill. The skill base is multiplied by
	/// SkillAbilityMultiple and merged with the element attack, then the critical and attribute
	/// multipliers are applied. Finally the defender slot's skillOperationDamageCalc turns the
	/// value into integer damage.
	/// </summary>
	private int Damage_calc_get(BattlePvpSlot skillerSlot, BattlePvpSlot skilleeSlot)
	{
		Hero skiller = skillerSlot.HeroInstance;
		Hero skillee = skilleeSlot.HeroInstance;

		selectSkill = skiller.getEquipSkill(0);
		print("Damage----- selectSkill: "+selectSkill);
		
		SkillOperationCalcResult skillAttacker = null;
		skillAttacker = selectSkill.OperationSkill1.calcOperationSkill();
		print("Damage----- calcValue: "+skillAttacker.calcValue);
		
		skillAttacker.calcValue *= selectSkill.SkillAbilityMultiple;
		print("Damage----- calcValue: "+skillAttacker.calcValue);
		
		skillAttacker = addAttackerValueToOperationSkill(skiller, skillee, skillAttacker);
		print("Damage----- attack: "+skillAttacker.calcValue);
		
		//cri
        float tmp = Random.Range(0.0f, 1.0f);
		// Unity's float Random.Range can return either end, so Critical_luck acts as the hit
		// chance. A hit scales the value by 1 + Critical_per; for example, 0.5 gives ×1.5.
		if(tmp <= skiller.Critical_luck)
		{
            skillAttacker.calcValue *= (1.0f + skiller.Critical_per);
			skillAttacker.bCritical = true;
		}
		print("Damage----- 치명 attack: "+skillAttacker.calcValue);
		
		//attr
		if(skiller.IsAttrCircle(skillee) == true)
		{
			// With attribute advantage, the value is scaled by system value 1001 and by 1 +
			// (system value 1040 × Star), both read from CGameTable.
			float attrMult = CGameTable.Instance.Get_system_value(1001);
			skillAttacker.calcValue *= attrMult;
			
			float starMult = 1.0f + (CGameTable.Instance.Get_system_value(1040) * skiller.Star);
			skillAttacker.calcValue *= starMult;
		}
		print("Damage----- 속성 attack: "+skillAttacker.calcValue);
		
		int		buf = skilleeSlot.skillOperationDamageCalc(skiller, skilleeSlot, skillAttacker);
		return 	buf;
	}
	
	/// <summary>
	/// Replaces calcValue with the attacker's attack for its Attr (1 to 5, otherwise 0), combined
	/// according to calcValueType. Type 1 adds calcValue, type 2 multiplies by it, type 3
	/// multiplies by calcValue/100, and any other type keeps the attack alone. Example: Fire_att
	/// 200 with type 3 and calcValue 150 gives 300. The result is truncated to an int, and the same
	/// object is returned.
	/// </summary>
	public SkillOperationCalcResult 	addAttackerValueToOperationSkill(Hero attacker, Hero victim, SkillOperationCalcResult result)
	{
		int 	value = 0;
		
		if(attacker.Attr == 1)	value = attacker.Fire_att;
		if(attacker.Attr == 2)	value = attacker.Water_att;
		if(attacker.Attr == 3)	value = attacker.Wind_att;
		if(attacker.Attr == 4)	value = attacker.Lightning_att;
		if(attacker.Attr == 5)	value = attacker.Ground_att;
		
		if(result.calcValueType == 1)
		{	
			value 			= (int)(value + result.calcValue);
		}
		else if(result.calcValueType == 2)
		{	
			value 			= (int)(value * result.calcValue);
		}
		else if(result.calcValueType == 3)
		{	
			value 			= (int)(value * (result.calcValue / 100f));
		}
		
		result.calcValue	= value;
		
		return result;
	}	
}
