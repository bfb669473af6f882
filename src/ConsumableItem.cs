/*
 * Holds one consumable item's stats, filled from a table row looked up by item index. The row
 * supplies icon and numeric stats, while the name and description come from CGame by the numeric
 * index. Callers construct the item, call initItemConsumable, then adjust the held count with
 * addCount or subCount. Clone gives a separate copy.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

//=============================================================================
// 소비아이템의 데이터 전달을 위한 클래스
// 소모품에 대한 게임상의 데이터를 담는다.
//-----------------------------------------------------------------------------

public class ConsumableItem : BaseItem {

	#region 멤버 변수

	private int stoneType;				// 호퍼 스톤의 타입(마력,용기,근력...)
	private float enchantPercent;		// 강화 확률 상승
	private float storePercent;			// 보관 실패시, 지키는 확률
	private int heroExp;				// [영웅 전용]
	private int sellPrice;				// 판매 가격
	private int haveCount;				// 보유량

	#endregion 멤버 변수

	//-------------------------------------------------------------------------
	public ConsumableItem() {

	}

	#region 멤버 변수 프로퍼티

	public int StoneType { get { return stoneType; } set { stoneType = value; } }
	public float EnchantPercent { get { return enchantPercent; } set { enchantPercent = value; } }
	public float StorePercent { get { return storePercent; } set { storePercent = value; } }
	public int HeroExp { get { return heroExp; } set { heroExp = value; } }
	/// <summary>
	/// Has no setter; only initItemConsumable assigns sellPrice, from column 9.
	/// </summary>
	public int SellPrice { get { return sellPrice; } }
	public int HaveCount { get { return haveCount; } set { haveCount = value; } }

	#endregion 멤버 변수 프로퍼티

	/// <summary>
	/// itemIdx must parse as an int, or int.Parse throws. The row must have at least ten entries,
	/// since columns 2 and 4 to 9 are read.
	/// </summary>
	public void initItemConsumable(string itemIdx, int _count, int itemLevel = 0) {
		this.itemIdx = itemIdx;
		level = itemLevel;
		enchantNum = 0;
		itemBaseType = (int)ItemTypeSequence.Consumable;	// 소모품 아이템
		// Set to 0 first and assigned _count at the end. If a parse throws partway, the count
		// stays 0.
		haveCount = 0;

		List<string> line = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ConsumableItemListSequence_dic, this.itemIdx);
 		itemName = CGame.Instance.Item_name_get(int.Parse(itemIdx));
		desc = CGame.Instance.Item_desc_get(int.Parse(itemIdx));
 		iconImage = line[2];
		stoneType = int.Parse(line[4]);
		// InvariantCulture makes a value like "0.5" parse the same whatever decimal separator the
		// device locale uses.
		enchantPercent = float.Parse(line[5], System.Globalization.CultureInfo.InvariantCulture);
		levelUpExp = int.Parse (line[6]);
		storePercent = float.Parse(line[7], System.Globalization.CultureInfo.InvariantCulture);
		heroExp = int.Parse(line[8]);
		sellPrice = int.Parse(line[9]);
		HaveCount = _count;
	}

	/// <summary>
	/// 아이템 수량 증가
	/// </summary>
	/// <param name="count">Count.</param>
	public void addCount(int count) {
		// Nothing clamps the result here; only subCount keeps the count from going below zero.
		haveCount += count;
	}

	/// <summary>
	/// 아이템 수량 감소
	/// </summary>
	/// <param name="count">Count.</param>
	public void subCount(int count) {
		haveCount -= count;

		// For example, haveCount 3 and subCount(5) gives -2, which is clamped to 0.
		if(haveCount < 0) {
			haveCount = 0;
		}
	}

	public ConsumableItem Clone() {
		// Makes a shallow copy. The fields declared in this class are ints and floats, so the
		// copy's counts and stats change independently of the original.
		return (ConsumableItem)this.MemberwiseClone();
	}
}
