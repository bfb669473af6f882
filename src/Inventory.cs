/*
 * Lists the names of the items held in each child slot, joined by " - ", into a Text label; with
 * no items it shows just " - ".
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Text;

public class Inventory : MonoBehaviour, IHasChanged
{

    [SerializeField] private Transform slots;
    [SerializeField] private Text inventoryText;


    void Start()
    {
        HasChanged();
    }


    public void HasChanged()
    {
        var sb = new StringBuilder();

        sb.Append(" - ");

        foreach (Transform slotTransform in slots)
        {
            // Every child of slots must have a DeckSlot, or GetComponent returns null and this
            // line throws.
            GameObject item = slotTransform.GetComponent<DeckSlot>().item;

            if (item)
            {

                sb.Append(item.name);
                sb.Append(" - ");
            }


        }

        inventoryText.text = sb.ToString();
    }
}
