/*
 * Builds one reward slot under its own transform. It instantiates either a hero button filled from
 * the hero data table or an inventory button for an equipment or consumable item. It also
 * remembers an effect type to spawn later. setEffect must run before createEffect, because the
 * delayed coroutine reads the stored type at spawn time. RewardWidget.Item also uses the static
 * createEff to attach an effect straight to a currency slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class RewardItem : MonoBehaviour
{

    public Image icon;

    /// <summary>
    /// Used for equipment and consumable buttons, while prefabPath2 is used for hero buttons.
    /// </summary>
    static string prefabPath = "prefabs/inventory/inventoryItemBtn";
    static string prefabPath2 = "prefabs/rewardItemBtn";

    StoreItemTypeSequence type;

    /// <summary>
    /// createEff appends the enum name to this prefix, so type Reward loads "rewardEff_Reward".
    /// </summary>
    static string prefabRewardEffectPath = "rewardEff_";

    void OnDisable()
    {

    }

    public void setItemBtn_hero(int _hero_index,GameObject node)
    {

        string _hero_index_ = _hero_index.ToString();
        print("setItemBtn_hero  " + _hero_index_);
        List<string> heroInfo = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, _hero_index_);
        // Column 5 of the hero's table row is parsed as its grade, and a non-numeric value there
        // makes int.Parse throw.
        int grade = int.Parse(heroInfo[5]);


        Hero newHero = new Hero();
        newHero.initHero(_hero_index_, grade, 1);

        GameObject goitem = GameObject.Instantiate(Resources.Load<GameObject>(prefabPath2));

        HeroManagerItemBtn inventoryItemBtn = goitem.GetComponent<HeroManagerItemBtn>();
        inventoryItemBtn.transform.SetParent(node.transform);
        inventoryItemBtn.transform.localPosition = Vector3.zero;
        inventoryItemBtn.transform.localScale = Vector3.one;
        inventoryItemBtn.UseIdx = 0;

        
        inventoryItemBtn.printImage(newHero.IconImage);
        inventoryItemBtn.printLevel((int)newHero.Level);
        inventoryItemBtn.printCount(0);
        inventoryItemBtn.printEnchantNum(0);
        inventoryItemBtn.printGrade(0);
    }



    public void setConsumableItemBtn(ConsumableItem item)
    {
        // A count of zero or below creates no button, and the slot object stays empty.
        if (item.HaveCount <= 0) return;

        InventoryItemBtn element = GameObject.Instantiate(Resources.Load<GameObject>(prefabPath)).GetComponent<InventoryItemBtn>();
        element.SetConsumable(item, transform, 0);
    }

    public void setEquipItemBtn(EquipItem item)
    {

        InventoryItemBtn element = GameObject.Instantiate(Resources.Load<GameObject>(prefabPath)).GetComponent<InventoryItemBtn>();

        element.SetEquip(item, transform, 0);
    }

    public void setEffect(StoreItemTypeSequence type)
    {
        this.type = type;
    }

    public void createEffect(float delay)
    {
        StartCoroutine(doCreateEffect(delay));
    }

    IEnumerator doCreateEffect(float scaleDuration)
    {
        // The caller passes its scale duration, so the effect appears as the scale-in tween ends.
        yield return new WaitForSeconds(scaleDuration);


        GameObject eff = createEff(type, transform);

        eff.transform.localPosition = Vector3.zero;
    }

    public static GameObject createEff(StoreItemTypeSequence type, Transform parent)
    {
        string path = prefabRewardEffectPath + type.ToString();

        // The effect becomes a child of parent, so destroying the parent removes the effect with
        // it.
        GameObject eff = GameObject.Instantiate(ResourceManager.loadEffect(path), parent);

        return eff;
    }


}
