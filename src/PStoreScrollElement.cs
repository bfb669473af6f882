/*
 * Displays one store entry. Setup stores the item and its owning list, shows the item's name, and
 * shows the highlight image only when the list's selected uid matches the item's uid.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 项目UI配置
/// </summary>

public class PStoreScrollElement : MonoBehaviour
{
    public Button buttonComponent;
    public Text desc_text;							//描述文本
    public Image active_image;            
    private PStoreScrollItem item;
    private PStoreScrollList scrollList;

    // Use this for initialization
    void Start()
    {
        buttonComponent.onClick.AddListener(() => HandleClick());
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Setup(PStoreScrollItem currentItem, PStoreScrollList currentScrollList)
    {
        item = currentItem;
        scrollList = currentScrollList;

        //框架初始化
        desc_text.text = item.name;

        if (scrollList.selected == item.uid)
        {
            active_image.gameObject.SetActive(true);
        }
        else
        {
            active_image.gameObject.SetActive(false);
        }
    }

    public void HandleClick()
    {
        // Reports this entry's uid with an empty order string. OnEventCallback is assigned in the
        // list's Setup, so a click before that calls a null delegate.
        scrollList.OnEventCallback(item.uid, string.Empty);
    }

    public void onClick_get_button()
    {
    }
}
