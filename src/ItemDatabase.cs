/*
 * Field positions for item rows, plus four item type values numbered 0 to 3.
 */
using UnityEngine;

public enum ItemListSequence
{
    idx,
    itemName,
    desc,
    grade,
    storePercent,
    levelupTable,
    levelupExp,
    iconImage,
    slotType,
    basicAbility,
    basicAbilityValue,
    specialAbility,
    require_item_idx,
	require_count,
	/// <summary>
	/// The five apply and multiple pairs fill positions 14 to 23, with healer_multiple at 23.
	/// </summary>
	apply_warrior,
	warrior_multiple,
	apply_wizard,
	wizard_multiple,
	apply_ranger,
	ranger_multiple,
	apply_assassin,
	assassin_multiple,
	apply_healer,
	healer_multiple,

	sellPrice,
	/// <summary>
	/// The explicit 25 follows sellPrice at 24.
	/// </summary>
	name_en = 25,
	desc_en = 26,
};

public enum ItemTypeSequence
{
	Equip,
    Consumable,
    Ticket,
    Etc,
};
