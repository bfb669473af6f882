/*
 * Holds two RectTransform references set in the Inspector, and Start does nothing with them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollRectSnap : MonoBehaviour
{
    public RectTransform panel;
    public RectTransform center;

    void Start()
    {

    }

}
