/*
 * Links a tab Toggle to the store window. When the toggle turns on, it sends its itemType as an
 * int to storeWindow.pressedTabBtn; turning off sends nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreTab : MonoBehaviour
{
    public StoreWindow storeWindow;
    public StoreItemTypeSequence itemType;

    void Awake()
    {
        Toggle toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener((val)=> {
            if (val) storeWindow.pressedTabBtn((int)itemType);
        });
    }

}
