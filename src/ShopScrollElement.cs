using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One shop row: name, icon and price.
/// </summary>
public class ShopScrollElement : MonoBehaviour
{
    public Text name_text;
    public Image icon_image;
    public Text price_text;

    public void Setup(ShopScrollItem currentItem, ShopScrollList currentScrollList)
    {
        name_text.text = currentItem.itemName;
        icon_image.sprite = currentItem.icon;
        price_text.text = string.Empty + currentItem.price;
    }
}
