using UnityEngine;

/// <summary>
/// Column order of the item strengthening sheet. Value1 to Value6 are the stat gains applied on
/// enhancement.
/// </summary>
public enum ItemStrengthenSequence
{
	grade,			// 등급
	Value1,			// 강화 시 증가 능력치
	Value2,			// 강화 시 증가 능력치 - 1
	Value3,			// 강화 시 증가 능력치 - 2
	Value4,			// 강화 시 증가 능력치 - 3
	Value5,			// 강화 시 증가 능력치 - 4
    Value6,			// 강화 시 증가 능력치 - 5
    expSuccess,		// 강화 확률
	costType,		// 강화 재료 타입
	cost,			// 강화 재료 수
}
