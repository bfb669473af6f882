/*
 * Holds an equipment item's stats, read from table data, and computes its base ability value.
 * initItemEquip stores the item's identity, reads its row from the item list table, and parses
 * columns into grade, slot, ability type, required material, per-class flags and multipliers, and
 * sell price. It then calls recalcAbility_EquipItem, which scales the row's base ability by level
 * and enchant factors. If the item is equipped, the owning hero's abilities are recalculated
 * afterward so they pick up the new value.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipItem : BaseItem {

	//제작가중치
	float storePercent;
	//레벨업표
	int levelUpTable;
	//슬롯 타입
	int slotType;
	//기본 능력 타입
	int basicAbility;
	//기본 능력치
	float basicAbilityValue;

	int specialAbility;

	//요구아이템 인덱스
	string requireItemIdx;
	//요구아이템 수량
	int requireItemCount;

	//적용직업 전사
	int apply_warrior;
	//직업적용값 전사
	float warrior_multiple;
	//적용직업 마법사
	int apply_wizard;
	//직업적용값 마법사
	float wizard_multiple;
	//적용직업 레인져
	int apply_ranger;
	//직업적용값 레인져
	float ranger_multiple;
	//적용직업 도적
	int apply_assassin;
	//직업적용값 도적
	float assassin_multiple;
	//적용직업 힐러
	int apply_healer;
	//직업적용값 힐러
	float healer_multiple;

	//상점 판매가
	int sellPrice;

	//현재 경험치
	int exp;

	//장비 장착아이템 인덱스
	int equipHeroIdx;

	public float StorePercent {
		get {
			return this.storePercent;
		}
		set {
			storePercent = value;
		}
	}

	public int LevelUpTable {
		get {
			return this.levelUpTable;
		}
		set {
			levelUpTable = value;
		}
	}

	public int SlotType {
		get {
			return this.slotType;
		}
		set {
			slotType = value;
		}
	}

	public int BasicAbility {
		get {
			return this.basicAbility;
		}
		set {
			basicAbility = value;
		}
	}

	public float BasicAbilityValue {
		get {
			return this.basicAbilityValue;
		}
		set {
			basicAbilityValue = value;
		}
	}

	public int SpecialAbility {
		get {
			return this.specialAbility;
		}
		set {
			specialAbility = value;
		}
	}

	public string RequireItemIdx {
		get {
			return this.requireItemIdx;
		}
		set {
			requireItemIdx = value;
		}
	}

	public int RequireItemCount {
		get {
			return this.requireItemCount;
		}
		set {
			requireItemCount = value;
		}
	}

	public int Apply_warrior {
		get {
			return this.apply_warrior;
		}
		set {
			apply_warrior = value;
		}
	}

	public float Warrior_multiple {
		get {
			return this.warrior_multiple;
		}
		set {
			warrior_multiple = value;
		}
	}

	public int Apply_wizard {
		get {
			return this.apply_wizard;
		}
		set {
			apply_wizard = value;
		}
	}

	public float Wizard_multiple {
		get {
			return this.wizard_multiple;
		}
		set {
			wizard_multiple = value;
		}
	}

	public int Apply_ranger {
		get {
			return this.apply_ranger;
		}
		set {
			apply_ranger = value;
		}
	}

	public float Ranger_multiple {
		get {
			return this.ranger_multiple;
		}
		set {
			ranger_multiple = value;
		}
	}

	public int Apply_assassin {
		get {
			return this.apply_assassin;
		}
		set {
			apply_assassin = value;
		}
	}

	public float Assassin_multiple {
		get {
			return this.assassin_multiple;
		}
		set {
			assassin_multiple = value;
		}
	}

	public int Apply_healer {
		get {
			return this.apply_healer;
		}
		set {
			apply_healer = value;
		}
	}

	public float Healer_multiple {
		get {
			return this.healer_multiple;
		}
		set {
			healer_multiple = value;
		}
	}

	/// <summary>
	/// Read-only; it is set only by initItemEquip, from column 24 of the item row.
	/// </summary>
	public int SellPrice {
		get {
			return this.sellPrice;
		}
	}

	public int Exp {
		get {
			return this.exp;
		}
		set {
			exp = value;
		}
	}

	public int EquipHeroIdx {
		get {
			return equipHeroIdx;
		}
		set {
			equipHeroIdx = value;
		}
	}

	/// <summary>
	/// An equipHeroIdx of 0 means unequipped. Any other value is the index of the hero wearing the
	/// item.
	/// </summary>
	public bool IsEquip {
		get {
			return equipHeroIdx != 0;
		}
	}

    //장비 아이템 초기화
    public void initItemEquip (string itemIdx, int itemLevel = 1, int itemEnchantNum = 0,int equipHeroIdx = 0) {
        // Must be assigned first: the table lookup below and recalcAbility_EquipItem both read
        // this field.
        this.itemIdx = itemIdx;
        //아이템 레벨
        this.level = itemLevel;
        //인챈트 횟수
        this.enchantNum = itemEnchantNum;
        this.EquipHeroIdx = equipHeroIdx;
        this.itemBaseType = 0;
        List<string> itemDataList = GlobalSingleton<GameData>.instance.getDataDicLine (DicSequenceType.ItemListSequence_dic, this.itemIdx);
        //아이템 리스트 정보 가져오기
        if (itemDataList == null) {
            Debug.Log ("ERROR: initItemEquip  getDataDicLine : itemList : "+ itemIdx);
        }


        //아이템 이름
        this.itemName = CGame.Instance.Item_name_get(int.Parse(itemIdx));

        //아이템 설명
        this.desc = CGame.Instance.Item_desc_get(int.Parse(itemIdx));

        //아이템 아이콘
        this.iconImage = itemDataList [7];

        //레벨업 테이블
        this.levelUpTable = int.Parse (itemDataList [5]);
 
        //레벨업에 필요한 경험치
        this.levelUpExp = int.Parse (itemDataList [6]);

        //등급
        this.grade = int.Parse (itemDataList [3]);
        
        //제작 가중치
        this.storePercent = float.Parse (itemDataList [4], System.Globalization.CultureInfo.InvariantCulture);
        
        //아이템 부위
        this.slotType = int.Parse (itemDataList [8]);

        //스페셜 능력치
        this.specialAbility = int.Parse (itemDataList [11]);

        //아이템 요구 재료 인덱스
        this.requireItemIdx = itemDataList [12];

        //아이템 요구 재료 수량
        this.requireItemCount = int.Parse(itemDataList [13]);

        //착용 가능 직업 전사
        this.apply_warrior = int.Parse(itemDataList [14]);
        //전사 적용 비율
        this.warrior_multiple = float.Parse(itemDataList [15], System.Globalization.CultureInfo.InvariantCulture);

        //착용 가능 직업 위자드
        this.apply_wizard = int.Parse(itemDataList [16]);
        //위자드 적용 비율
        this.wizard_multiple = float.Parse(itemDataList [17], System.Globalization.CultureInfo.InvariantCulture);

        //착용 가능 직업 레인저
        this.apply_ranger = int.Parse(itemDataList [18]);
        //레인저 적용 비율
        this.ranger_multiple = float.Parse(itemDataList [19], System.Globalization.CultureInfo.InvariantCulture);

        //착용 가능 직업 어세신
        this.apply_assassin = int.Parse(itemDataList [20]);
        //어세신 적용 비율
        this.assassin_multiple = float.Parse(itemDataList [21], System.Globalization.CultureInfo.InvariantCulture);

        //착용 가능 직업 힐러
        this.apply_healer = int.Parse(itemDataList [22]);
        //힐러 적용 비율
        this.healer_multiple = float.Parse(itemDataList [23], System.Globalization.CultureInfo.InvariantCulture);

        //판매 가격
        this.sellPrice = int.Parse(itemDataList [24]);

        this.basicAbility = int.Parse (itemDataList [9]);

        // Placed after the parsing above because the recalculation reads levelUpTable, slotType,
        // level, enchantNum and itemIdx.
        this.recalcAbility_EquipItem();

        // Runs after the recalculation so that the hero's totals include the fresh
        // basicAbilityValue. The hero is found by the index as a string, and a null result skips
        // the update.
        if (EquipHeroIdx != 0) {
            Hero _hero = GlobalSingleton<GameData>.instance.PlayerData.getHero (EquipHeroIdx.ToString ());
            if(_hero != null)
                _hero.recalcAbility ();
        }
    }

	/// <summary>
	/// Builds the item's ability value by starting from a multiplier of 1, applying the level
	/// factor and then any enchant factor, and scaling column 10 of the item row by the result. For
	/// example, a base of 100 with a level factor of 1.2 and a weapon enchant factor of 1.5 gives
	/// 100 × 1.2 × 1.5 = 180. The row is read again rather than cached, so it reflects the current
	/// itemIdx.
	/// </summary>
	public void recalcAbility_EquipItem () {
		List<string> itemDataList = GlobalSingleton<GameData>.instance.getDataDicLine (DicSequenceType.ItemListSequence_dic, itemIdx);
		//아이템 기본값과 레벨 테이블에 따른 값을 계산
		float levelUpPercent = 1f;

		//레벨업에 따른 % 적용
		List<string> itemLevelUp = GlobalSingleton<GameData>.instance.getDataDoubleDicLine (DoubleDicSequenceType.EquipItemLevelUpExpSequence_dic, this.levelUpTable.ToString (), level.ToString ());

		// The level-up row is keyed by level-up table and current level, and column 3 holds the
		// factor. InvariantCulture makes '.' the decimal separator whatever the device locale.
		levelUpPercent *= float.Parse (itemLevelUp [3], System.Globalization.CultureInfo.InvariantCulture);

		//강화횟수에 따른 % 적용
		if (enchantNum > 0) {
			// The enchant row is keyed by enchant count, and an enchantNum of 0 or below skips
			// this block entirely. Columns 1 to 6 line up with slotType 1 to 6, so a slot type
			// outside that range leaves the factor unchanged.
			List<string> itemEnchant = GlobalSingleton<GameData>.instance.getDataDicLine (DicSequenceType.ItemStrengthenSequence_dic, enchantNum.ToString ());
			//무기 강화시
			if (slotType == 1) {
				levelUpPercent *= float.Parse (itemEnchant [1], System.Globalization.CultureInfo.InvariantCulture);
			}
			//방어구 강화시
			if (slotType == 2) {
				levelUpPercent *= float.Parse (itemEnchant [2], System.Globalization.CultureInfo.InvariantCulture);
			}
			//목걸이 강화시
			if (slotType == 3) {
				levelUpPercent *= float.Parse (itemEnchant [3], System.Globalization.CultureInfo.InvariantCulture);
			}
			//반지 강화시
			if (slotType == 4) {
				levelUpPercent *= float.Parse (itemEnchant [4], System.Globalization.CultureInfo.InvariantCulture);
			}
			//신발 강화시
			if (slotType == 5) {
				levelUpPercent *= float.Parse (itemEnchant [5], System.Globalization.CultureInfo.InvariantCulture);
			}
			//귀걸이 강화시
			if (slotType == 6) {
				levelUpPercent *= float.Parse (itemEnchant [6], System.Globalization.CultureInfo.InvariantCulture);
			}
		}
		// This overwrites any value set through BasicAbilityValue, so a manual value lasts only
		// until the next recalculation.
		this.basicAbilityValue = float.Parse (itemDataList [10], System.Globalization.CultureInfo.InvariantCulture) * levelUpPercent;

	}
}
