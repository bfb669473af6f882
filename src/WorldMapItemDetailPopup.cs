using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Item detail popup of the map screens; the caller fills the fields.
/// </summary>
public class WorldMapItemDetailPopup : MonoBehaviour
{
    public Image itemImage;
    public Text itemNameLabel;
    public Text itemDescLabel;
    public Text itemAbilityLabel;
}
