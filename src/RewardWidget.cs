/*
 * Shows rewards in two ways: as fixed currency slots (Item) switched on with a number, and as
 * RewardItem children created for heroes, equipment and consumables. Clear hides every slot and
 * destroys the created children. SetReward clears first, so only its one reward is left.
 * SetReward2 and SetReward3 do not clear, so a caller can stack several currencies after a single
 * Clear. The reward windows then walk this widget's active children to reveal them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardWidget : MonoBehaviour
{

    /// <summary>
    /// A currency slot wired in the Inspector, where obj is shown only for a positive value and
    /// label holds the number.
    /// </summary>
    [System.Serializable]
    public class Item
    {
        public GameObject obj;
        public Text label;

        private GameObject eff;

        public void Set(int val)
        {

            // Any effect from an earlier reward is destroyed first, so repeated Set calls don't
            // pile up effects.
            if (eff)
            {
                Destroy(eff);
            }

            // Set(0) hides the slot and Set(150) shows it reading "150", and negative values also
            // hide it.
            obj.SetActive(val > 0);
            label.text = val.ToString();
        }

        public void addEffect(StoreItemTypeSequence type)
        {
            eff = RewardItem.createEff(type, obj.transform);
        }

    }


    public Item ticket;
    public Item coin;
    public Item cash;
    public Item exp;
    public Item soulstone;
    public Item skillpoint;
    public Item towercoin;

    /// <summary>
    /// Holds the objects made by the SetReward_* methods so that Clear can destroy them.
    /// </summary>
    List<GameObject> items = new List<GameObject>();

    /// <summary>
    /// Resets the fields
    /// </summary>
    public void Clear()
    {

        ticket.Set(0);
        exp.Set(0);
        coin.Set(0);
        cash.Set(0);
        soulstone.Set(0);
        skillpoint.Set(0);
        towercoin.Set(0);

        // Destroy takes effect at the end of the frame, so the children still exist until then.
        foreach (GameObject _item in items)
        {
            Destroy(_item);
        }
    }

    /// <summary>
    /// Sets the widget with a reward
    /// </summary>
    /// <param name="rewardType">The reward type</param>
    /// <param name="rewardValue">The reward value</param>
    public void SetReward(RewardType rewardType, int rewardValue)
    {

        // Because of this clear, each call replaces whatever reward the widget showed before.
        Clear();
        // Find the proper field
        switch (rewardType)
        {
            case RewardType.Cash:
                cash.Set(rewardValue);
                cash.addEffect(StoreItemTypeSequence.Cash);
                break;
            case RewardType.Coin:
                coin.Set(rewardValue);
                coin.addEffect(StoreItemTypeSequence.Coin);
                break;
            case RewardType.PlayerExp:
                exp.Set(rewardValue);
                // PlayerExp reuses the SkillPoint effect prefab, as TowerCoin does below.
                exp.addEffect(StoreItemTypeSequence.SkillPoint);
                break;
            case RewardType.BattleTicket:
                ticket.Set(rewardValue);
                ticket.addEffect(StoreItemTypeSequence.BattleTicket);
                break;
            case RewardType.SoulStone:
                soulstone.Set(rewardValue);
                soulstone.addEffect(StoreItemTypeSequence.SoulStone);
                break;
            case RewardType.SkillPoint:
                skillpoint.Set(rewardValue);
                skillpoint.addEffect(StoreItemTypeSequence.SkillPoint);
                break;
            case RewardType.TowerCoin:
                towercoin.Set(rewardValue);
                towercoin.addEffect(StoreItemTypeSequence.SkillPoint);
                break;
        }
    }

    /// <summary>
    /// Sets the widget with a reward
    /// </summary>
    /// <param name="rewardType">The reward type</param>
    /// <param name="rewardValue">The reward value</param>
    public void SetReward2(RewardType rewardType, int rewardValue)
    {

        // Same mapping as SetReward, but every slot gets the Reward effect and nothing is cleared,
        // so a list's entries all stay; the window clears once in Setup.
        // Find the proper field
        switch (rewardType)
        {
            // With no clear, two entries for the same currency keep only the later one: Coin 100
            // then Coin 50 shows 50.
            case RewardType.Cash:
                cash.Set(rewardValue);

                cash.addEffect(StoreItemTypeSequence.Reward);
                break;
            case RewardType.Coin:
                coin.Set(rewardValue);
                coin.addEffect(StoreItemTypeSequence.Reward);
                break;
            case RewardType.PlayerExp:
                exp.Set(rewardValue);
                exp.addEffect(StoreItemTypeSequence.Reward);
                break;
            case RewardType.BattleTicket:
                ticket.Set(rewardValue);
                ticket.addEffect(StoreItemTypeSequence.Reward);
                break;
            case RewardType.SoulStone:
                soulstone.Set(rewardValue);
                soulstone.addEffect(StoreItemTypeSequence.Reward);
                break;
            case RewardType.SkillPoint:
                skillpoint.Set(rewardValue);
                skillpoint.addEffect(StoreItemTypeSequence.Reward);
                break;
            case RewardType.TowerCoin:
                towercoin.Set(rewardValue);
                towercoin.addEffect(StoreItemTypeSequence.Reward);
                break;
        }
    }


    /// <summary>
    /// Sets only the slot value, with no effect and no clear, and RewardWindow3 clears once before
    /// adding its list.
    /// </summary>
    public void SetReward3(RewardType rewardType, int rewardValue)
    {

       
        // Find the proper field
        switch (rewardType)
        {
            case RewardType.Cash:
                cash.Set(rewardValue);
                break;
            case RewardType.Coin:
                coin.Set(rewardValue);
                break;
            case RewardType.PlayerExp:
                exp.Set(rewardValue);
                break;
            case RewardType.BattleTicket:
                ticket.Set(rewardValue);
                break;
            case RewardType.SoulStone:
                soulstone.Set(rewardValue);
                break;
            case RewardType.SkillPoint:
                skillpoint.Set(rewardValue);
                break;
            case RewardType.TowerCoin:
                towercoin.Set(rewardValue);
                break;
        }
    }

    /// <summary>
    /// Creates an empty object named after the item index under this widget. RewardItem builds the
    /// equipment button inside it and stores the effect type for the window's reveal.
    /// </summary>
    public void SetReward_addItem_equip(EquipItem item, StoreItemTypeSequence type)
    {

        RewardItem reward = new GameObject(item.ItemIdx).AddComponent<RewardItem>();

        // Adding a RectTransform turns the new object into a UI element that lays out under the
        // widget.
        reward.gameObject.AddComponent<RectTransform>();
        UnityHelper.setParent(reward.transform, transform);
        reward.transform.localScale = Vector3.one;
        reward.transform.localPosition = Vector3.zero;

        reward.setEquipItemBtn(item);
        reward.setEffect(type);

        // Tracked so that Clear can destroy it later.
        items.Add(reward.gameObject);
    }


    public void SetReward_addItem_consumable(ConsumableItem item, StoreItemTypeSequence type)
    {


        RewardItem reward = new GameObject(item.ItemIdx).AddComponent<RewardItem>();

        reward.gameObject.AddComponent<RectTransform>();
        UnityHelper.setParent(reward.transform, transform);
        reward.transform.localScale = Vector3.one;
        reward.transform.localPosition = Vector3.zero;

        reward.setConsumableItemBtn(item);
        reward.setEffect(type);

        items.Add(reward.gameObject);
    }

    public void SetReward_hero(int _index, StoreItemTypeSequence type)
    {


        RewardItem reward = new GameObject(_index.ToString()).AddComponent<RewardItem>();

        reward.gameObject.AddComponent<RectTransform>();
        UnityHelper.setParent(reward.transform, transform);
        reward.transform.localScale = Vector3.one;
        reward.transform.localPosition = Vector3.zero;

        // The hero button is parented to the reward object itself, which is passed as node.
        reward.setItemBtn_hero(_index,reward.gameObject);
        reward.setEffect(type);

        items.Add(reward.gameObject);

    }

}
