/*
 * Holds the cash label of the refresh popup, which StoreHeroPanel.pressedRefresh fills with the
 * refresh price.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreRefreshHeroListPopup : MonoBehaviour
{
    public Text cashCount;
}
