using UnityEngine;

/// <summary>
/// The outcome of evaluating one skill operation. It is a struct, so assigning it copies every
/// field.
/// </summary>
public struct SkillOperationCalcResult
{
	/// <summary>
	/// A grid position index for the buff.
	/// </summary>
	public int buffGridIdx;
	/// <summary>
	/// Holds a SkillOperationType value as an int.
	/// </summary>
	public int operationType;
	/// <summary>
	/// Set to false when the operation failed to take effect.
	/// </summary>
	public bool calcSuccess;
	public bool isActive;
	public bool isBuff;
	/// <summary>
	/// Holds a SkillAttributeType code.
	/// </summary>
	public int skillAttributeType;

	// 지속 기간
	public int durationTurn;
	// 계산값 타입
	public int calcValueType;
	// 계산값
	public float calcValue;
	// 계산 타입 - 증가/감소
	public int calcType;
	/// <summary>
	/// The operation's delay value as read from the sheet's delay column.
	/// </summary>
	public float delay;
    public bool bCritical;
};

/// <summary>
/// Column order of the skill operation sheet. The English description is at 12, right after desc.
/// </summary>
public enum SkillOperationListSequence
{
	idx,
	type,
	activePassive,
	isBuff,

	successPercent,
	durationTurn,
	att_idx,
	valType,

	value,
	inDeDel,
	delay,
	desc,
	desc_en = 12,
};

/// <summary>
/// Kinds of skill operation, where NoneType = 0 means none.
/// </summary>
public enum SkillOperationType
{
	NoneType = 0,
    Attack = 1,
    Recover = 2,
    Vampire = 3,
    Remove = 4,
    Turn = 5,
    Live = 6,
    Buff = 7,
};
