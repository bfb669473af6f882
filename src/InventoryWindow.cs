/*
 * Starts the item list on tab 0 and sets the sell button caption from the text table.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryWindow : MonoBehaviour
{
    public InventoryItemWindow itemWindow;

    public Text sellButtonText;

    public void initInventoryWindow()
    {
        Debug.Log("init inventory Window..");
        itemWindow.initInventoryItemWindow(0);

        sellButtonText.text = CGameTable.Instance.Get_text(2112);
    }
}
