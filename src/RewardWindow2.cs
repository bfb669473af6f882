/*
 * A one-use reward window. Setup fills the titles, clears the widget and shows the window.
 * addReward fills the widget from a list of reward entries, and Begin runs a staggered scale-in
 * reveal like RewardWindow's. Once the reveal has finished, pressed destroys the whole object
 * rather than hiding it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class RewardWindow2 : MonoBehaviour {

    public Text title_text;
    public Text touch_text;

    public RewardWidget rewardWidget;

    public float interval = 0.5f;
    public float scaleFrom = 2.0f;
    public float scaleDuration = 0.4f;
    public bool startOver;
    public iTween.EaseType easeType = iTween.EaseType.easeInExpo;

    bool processing = false;

    

    public void Setup()
    {
        title_text.text = CGameTable.Instance.Get_text(2092);
        touch_text.text = CGameTable.Instance.Get_text(2093);
        rewardWidget.Clear();
        gameObject.SetActive(true);
    }

    public void pressed()
    {
        if (processing)
            return;

        Destroy(gameObject);
    }

    public void Begin(System.Action onFinished = null)
    {
        // StartCoroutine runs DoBegin up to its first yield at once, so processing is already true
        // when Begin returns.
        StartCoroutine(DoBegin(onFinished));
    }

    
    IEnumerator DoBegin(System.Action onFinished = null)
    {
        processing = true;
        List<Transform> list = new List<Transform>();
        foreach (Transform t in rewardWidget.transform)
        {
            if (!t || !t.gameObject.activeSelf) continue;

            list.Add(t);

            GUIHelper.setAlpha(t, 0);
        }

        foreach (Transform child in list)
        {

            if (!child) continue;


            GUIHelper.setAlpha(child, 1);

            iTween.ScaleFrom(child.gameObject, iTween.Hash(
                "scale", Vector3.one * scaleFrom,
                "easeType", easeType.ToString(),
                "time", scaleDuration)
            );

            RewardItem item = child.GetComponent<RewardItem>();

            if (item)
                item.createEffect(scaleDuration);

            yield return new WaitForSeconds(interval);
        }

        // processing is cleared before onFinished, so the callback can call pressed and destroy
        // the window.
        processing = false;
        if (onFinished != null) onFinished();
    }


    public RewardWindow2 SetReward(RewardType type, int val)
    {
        rewardWidget.SetReward(type, val);

        return this;
    }


    /// <summary>
    /// Indexes below 10000 are heroes and 82000 and above are equipment. Between those, listed
    /// indexes map to currencies or consumables, and any other index is skipped. Each currency goes
    /// through SetReward2, which does not clear, so every entry in the list is shown.
    /// </summary>
    public RewardWindow2 addReward(List<RewardInfo> RewardList = null)
    {
        if (RewardList == null) return this;

        for (int i =0;i<RewardList.Count;i++)
        {
            RewardInfo info = RewardList[i];

            print("addReward                    ------> "+ info.index);

            // Index 0 matches no branch and is skipped.
            if (info.index != 0 && info.index < 10000) //영웅 
            {
                // Heroes ignore info.count, and each entry makes one button.
                rewardWidget.SetReward_hero(info.index, StoreItemTypeSequence.Reward);
            }
            else if(info.index >= 82000)//장비 
            {

                // info.count is not used for equipment, and each entry becomes a single button.
                int ItemIndex = info.index;
                EquipItem newItem = new EquipItem();
                newItem.initItemEquip(ItemIndex.ToString(), 1, 0, 0);

                rewardWidget.SetReward_addItem_equip(newItem, StoreItemTypeSequence.Reward);

            }
            
            else switch (info.index)
            {
                // Index 80002 is matched on purpose and adds nothing.
                case 80002:
                    break;

                case 80000:
                    rewardWidget.SetReward2(RewardType.Cash, info.count);

                    break;

                case 80001:
                    rewardWidget.SetReward2(RewardType.Coin, info.count);
                    break;

                case 80003:
                    rewardWidget.SetReward2(RewardType.PlayerExp, info.count);
                    break;

                case 80004:
                    rewardWidget.SetReward2(RewardType.BattleTicket, info.count);
                    break;

                case 80006:
                    rewardWidget.SetReward2(RewardType.SoulStone, info.count);
                    break;

                case 80005:
                    rewardWidget.SetReward2(RewardType.SkillPoint, info.count);
                    break;

                case 80007:
                    rewardWidget.SetReward2(RewardType.TowerCoin, info.count);
                    break;

                case 81001:
                case 81002:
                case 81003:
                case 81004:
                case 81005:
                case 81006:
                case 81007:
                case 81008:
                case 81009:
                case 81010:
                case 81011:
                case 81012:
                case 81013:
                case 81014:
                case 81015:
                case 81016:
                case 81017:
                case 80008:
                    // The entry's count is passed through, so a count of 0 makes no button: 81005
                    // with count 3 shows a button, and with count 0 shows nothing.
                    ConsumableItem newItem2 = new ConsumableItem();
                    newItem2.initItemConsumable(info.index.ToString(), info.count, 0);
                    rewardWidget.SetReward_addItem_consumable(newItem2, StoreItemTypeSequence.Reward);
                    break;

            }

          
        }

     

        return this;
    }



}
