/*
 * One row of a hero list: Setup fills icon, level text, attribute image and star icons from a
 * HeroScrollItem, and a click sends the item's uid to the owning list's callback.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public class HeroScrollElement : MonoBehaviour
{
    public Button buttonComponent;
    public Image iconImage;
    public Text levelText;
    public Image job;
    public GameObject starGridObj;
    public GameObject starImage_prefab;

    private HeroScrollItem item;
    private HeroScrollList scrollList;

    private void Start()
    {
        buttonComponent.onClick.AddListener(HandleClick);
    }

    public void Setup(HeroScrollItem currentItem, HeroScrollList currentScrollList)
    {
        item = currentItem;
        scrollList = currentScrollList;

        int uid = (int)item.uid;

        ImageHelper.setIconImage(iconImage, item.imageName);

        

        levelText.text = "Lv." + item.level;

        CGame.Instance.GameObject_set_image(job.gameObject, GlobalSingleton<Common>.instance.attrTypeToImageName(item.attr));

        // Old stars are deleted first, so a reused element shows exactly item.star stars.
        CGame.Instance.GameObject_del_child(starGridObj);
        for (int starnum = 0; starnum < item.star; ++starnum)
        {
            GameObject go = GameObject.Instantiate(starImage_prefab);
            UnityHelper.setParent(go.transform, starGridObj.transform, true);
            go.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    public void HandleClick()
    {
        // Setup must have run first, since item and scrollList are only set there.
        scrollList.OnEventCallback.Invoke(item.uid, string.Empty);
    }
}

[Serializable]
public class HeroScrollItem
{
    public long uid;
    public Sprite icon;
    public string imageName;
    public int level;
    public int star;
    public int attr;
}
