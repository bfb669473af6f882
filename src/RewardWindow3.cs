/*
 * Uses the same Setup and pressed flow as RewardWindow2, but shows rewards with no reveal
 * animation or effects. Begin just calls onFinished at once, so processing stays false and pressed
 * can destroy the window immediately. addReward clears the widget itself, then fills currencies
 * through SetReward3, which sets values without effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class RewardWindow3 : MonoBehaviour {

    public Text title_text;
    public Text touch_text;

    public RewardWidget rewardWidget;

    public float interval = 0.1f;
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

        // The callback runs synchronously, before Begin returns.
        if (onFinished != null)
            onFinished();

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


            // Only alpha is restored here, one child per interval, with no scale tween or effect.
            GUIHelper.setAlpha(child, 1);

            yield return new WaitForSeconds(interval);
        }

        processing = false;
        if (onFinished != null) onFinished();
    }


    public RewardWindow3 SetReward(RewardType type, int val)
    {
        rewardWidget.SetReward(type, val);

        return this;
    }


    public RewardWindow3 addReward(List<RewardInfo> RewardList = null)
    {
        if (RewardList == null) return this;

        // Clearing here means a second addReward call replaces the first call's rewards instead of
        // adding to them.
        rewardWidget.Clear();

        for (int i =0;i<RewardList.Count;i++)
        {
            RewardInfo info = RewardList[i];


            // Index 0 must be skipped here, because otherwise 0 < 10000 would treat it as a hero.
            if (info.index == 0) continue;


			
            // Index 1234, for example, becomes one hero button, and its count is ignored.
            if (info.index < 10000) //영웅 
            {
                rewardWidget.SetReward_hero(info.index, StoreItemTypeSequence.Reward);
            }
            else if(info.index >= 82000)//장비 
            {

                int ItemIndex = info.index;
                EquipItem newItem = new EquipItem();
                newItem.initItemEquip(ItemIndex.ToString(), 1, 0, 0);

                rewardWidget.SetReward_addItem_equip(newItem, StoreItemTypeSequence.Reward);

            }
            
            else switch (info.index)
            {
                case 80002:
                    break;

                case 80000:
                    // A repeated currency keeps only its last value: Cash 100 then Cash 40 shows
                    // 40.
                    rewardWidget.SetReward3(RewardType.Cash, info.count);

                    break;

                case 80001:
                    rewardWidget.SetReward3(RewardType.Coin, info.count);
                    break;

                case 80003:
                    rewardWidget.SetReward3(RewardType.PlayerExp, info.count);
                    break;

                case 80004:
                    rewardWidget.SetReward3(RewardType.BattleTicket, info.count);
                    break;

                case 80006:
                    rewardWidget.SetReward3(RewardType.SoulStone, info.count);
                    break;

                case 80005:
                    rewardWidget.SetReward3(RewardType.SkillPoint, info.count);
                    break;

                case 80007:
                    rewardWidget.SetReward3(RewardType.TowerCoin, info.count);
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
                    // A count of 0 or below makes no consumable button, because of
                    // setConsumableItemBtn's check.
                    ConsumableItem newItem2 = new ConsumableItem();
                    newItem2.initItemConsumable(info.index.ToString(), info.count, 0);
                    rewardWidget.SetReward_addItem_consumable(newItem2, StoreItemTypeSequence.Reward);
                    break;

            }

          
        }

     

        return this;
    }



}
