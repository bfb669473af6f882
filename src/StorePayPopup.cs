/*
 * Holds the labels and images of a payment popup and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class StorePayPopup : MonoBehaviour
{
    public Text titleLabel;
    public Image itemImage;
    public Image payTypeImage;
    public Text payValue;
    public Text payDesc;
}
