/*
 * Keeps one lazily created window loaded from a prefab, and reuses it by hiding it rather than
 * destroying it. show resets the titles and clears the widget. Callers then add rewards through
 * SetReward or addShop and call Begin. Begin reveals the widget's active children one at a time
 * with a scale-in tween and starts each RewardItem's delayed effect. While the reveal runs,
 * processing stops pressed from hiding the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class RewardWindow : MonoBehaviour
{

    /// <summary>
    /// Shared by every call, and stays null until Init or show first loads the prefab.
    /// </summary>
    static RewardWindow instance;

    public static RewardWindow Init()
    {
        if (instance == null)
        {

            instance = GameObject.Instantiate(
              Resources.Load<GameObject>("prefabs/rewardwindow")
            ).GetComponent<RewardWindow>();
        }

        // Init only ensures the instance exists, and leaves it hidden until show.
        instance.gameObject.SetActive(false);


        return instance;
    }

    public static RewardWindow show()
    {
        if (instance == null)
        {

            instance = GameObject.Instantiate(
              Resources.Load<GameObject>("prefabs/rewardwindow")
            ).GetComponent<RewardWindow>();
        }

        instance.title_text.text = CGameTable.Instance.Get_text(2092);
        instance.touch_text.text = CGameTable.Instance.Get_text(2093);

        // Clearing here means each show starts from an empty widget.
        instance.rewardWidget.Clear();
        instance.gameObject.SetActive(true);
        return instance;
    }

    public Text title_text;
    public Text touch_text;

    public RewardWidget rewardWidget;

    public float interval = 0.3f;
    public float scaleFrom = 2.0f;
    public float scaleDuration = 0.5f;
    public bool startOver;
    public iTween.EaseType easeType = iTween.EaseType.easeInExpo;

    bool processing = false;


    public void pressed()
    {
        // Taps are ignored until the reveal coroutine has finished.
        if (processing)
            return;

        gameObject.SetActive(false);
    }

    public void Begin(System.Action onFinished = null)
    {
        processing = true;
        StartCoroutine(DoBegin(onFinished));
    }

    IEnumerator DoBegin(System.Action onFinished = null)
    {


        List<Transform> list = new List<Transform>();
        // Only active direct children are collected, so hidden currency slots are skipped. Each
        // one is made transparent first so that none shows before its turn.
        foreach (Transform t in rewardWidget.transform)
        {
            if (!t || !t.gameObject.activeSelf) continue;

            list.Add(t);

            GUIHelper.setAlpha(t, 0);
        }

        foreach (Transform child in list)
        {

            // Skips any child destroyed while the coroutine was waiting.
            if (!child) continue;

            GUIHelper.setAlpha(child, 1);

            // Animates from scaleFrom times the size back to the current scale, which with the
            // defaults is 2x down to 1x over 0.5 s.
            iTween.ScaleFrom(child.gameObject, iTween.Hash(
                "scale", Vector3.one * scaleFrom,
                "easeType", easeType.ToString(),
                "time", scaleDuration)
            );

            RewardItem item = child.GetComponent<RewardItem>();
           

            if(item)
                item.createEffect(scaleDuration);
            // With interval 0.3 s, five children take about 1.5 s before onFinished runs.
            yield return new WaitForSeconds(interval);
        }

        // onFinished runs while processing is still true, so a pressed call made from it is
        // ignored.
        if (onFinished != null) onFinished();

        processing = false;
    }

    public RewardWindow SetReward(RewardType type, int val)
    {
        rewardWidget.SetReward(type, val);

        return this;
    }


    /// <summary>
    /// Currency types go through SetReward, which clears, so only the last currency added stays
    /// visible. Equipment and the three consumable types need fixedItemIdx. Any other type, or a
    /// null list, adds nothing.
    /// </summary>
    public RewardWindow addShop(StoreItemTypeSequence contentType, int count,List<int> fixedItemIdx = null)
    {
        if (contentType == StoreItemTypeSequence.Coin)
        {

            rewardWidget.SetReward(RewardType.Coin, count);

        }
        else if (contentType == StoreItemTypeSequence.Cash)
        {

            rewardWidget.SetReward(RewardType.Cash, count);


        }
        else if (contentType == StoreItemTypeSequence.BattleTicket)
        {

            rewardWidget.SetReward(RewardType.BattleTicket, count);


        }
        else if (contentType == StoreItemTypeSequence.SoulStone)
        {

            rewardWidget.SetReward(RewardType.SoulStone, count);


        }
        else if (contentType == StoreItemTypeSequence.SkillPoint)
        {

            rewardWidget.SetReward(RewardType.SkillPoint, count);

        }
        else if (contentType == StoreItemTypeSequence.Equipment && fixedItemIdx!=null)
        {

            List<int> listMonthly = new List<int>();

            for (int i = 0; i < fixedItemIdx.Count; i++)
            {
                int ItemIndex = fixedItemIdx[i];
                EquipItem newItem = new EquipItem();
                newItem.initItemEquip(ItemIndex.ToString(), 1, 0, 0);

                rewardWidget.SetReward_addItem_equip(newItem, StoreItemTypeSequence.Equipment);
            }

        }
        else if (fixedItemIdx!=null)
        {

            if (contentType == StoreItemTypeSequence.EnchantStone
                || contentType == StoreItemTypeSequence.LuckyStone
                || contentType == StoreItemTypeSequence.Portion)
            {
                List<int> listMonthly = new List<int>();

                for (int i = 0; i < fixedItemIdx.Count; i++)
                {
                    int ItemIndex = fixedItemIdx[i];
                    ConsumableItem newItem = new ConsumableItem();

                    newItem.initItemConsumable(ItemIndex.ToString(), count, 0);

                    ConsumableItem item2 = newItem.Clone();
                    // The shown copy has HaveCount forced to 1, so it passes
                    // setConsumableItemBtn's positive-count check even when count is 0.
                    item2.HaveCount = 1;
                    rewardWidget.SetReward_addItem_consumable(item2, StoreItemTypeSequence.EnchantStone);
                }
            }


        }
        return this;

    }


}
