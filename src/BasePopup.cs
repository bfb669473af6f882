/*
 * Shows exactly one of several child popups under a single root object, and hides them all again
 * on close.
 */
using UnityEngine;

public class BasePopup : MonoBehaviour
{
    public GameObject[] popupList;

    /// <summary>
    /// The root is activated first; then only the entry whose index equals type is enabled. A type
    /// outside 0 to Length-1 leaves every entry hidden while the root stays visible.
    /// </summary>
    public void showPopup(int type)
    {
        gameObject.SetActive(true);

        for (int i = 0; i < popupList.Length; i++)
        {
            if (i == type)
            {
                popupList[i].SetActive(true);
            }
            else
            {
                popupList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the first active entry in array order, or null when none is active.
    /// </summary>
    public GameObject getActivePopup()
    {
        for (int i = 0; i < popupList.Length; i++)
        {
            if (popupList[i].activeSelf)
            {
                return popupList[i];
            }
        }

        return null;
    }


    public void closePopup()
    {
        for (int i = 0; i < popupList.Length; i++)
        {
            popupList[i].SetActive(false);
        }

        gameObject.SetActive(false);
        // The sound plays on every close, after all entries and the root have been hidden.
        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }
}
