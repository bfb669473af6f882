using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One shop row: name, icon and price. A click sends the item uid with an empty order.
/// </summary>
public class ShopScrollElement : MonoBehaviour
{
    public Button buttonComponent;
    public Text name_text;
    public Image icon_image;
    public Text price_text;

    private ShopScrollItem item;
    private ShopScrollList scrollList;

    void Start()
    {
        buttonComponent.onClick.AddListener(HandleClick);
    }

    public void Setup(ShopScrollItem currentItem, ShopScrollList currentScrollList)
    {
        item = currentItem;
        scrollList = currentScrollList;

        name_text.text = item.itemName;
        icon_image.sprite = item.icon;
        price_text.text = string.Empty + item.price;
    }

    public void HandleClick()
    {
        scrollList.OnEventCallback(item.uid, string.Empty);
    }
}
