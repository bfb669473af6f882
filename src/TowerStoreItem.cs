/*
 * Holds the widgets of one store entry, which TowerStore fills directly, and keeps the table index
 * passed to InitStoreItem in storeID.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerStoreItem : MonoBehaviour
{
    public Text title;
    public Image itemImage;

    public Text desc;

    public Button payBtn;
    public Image payTypeImage;
    public Text payLabel;

    private int storeID;
    private int itemType;
    private int itemIndex;
    private int itemCount;
    private int payType;
    private int payValue;

    public void InitStoreItem(int _index)
    {
        storeID = _index;
    }

}
