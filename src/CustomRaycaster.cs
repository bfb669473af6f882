using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// While a tutorial step or an effect runs, only the allowed objects may take taps: addAllowed
/// starts the limit (null adds nothing, so nothing may be tapped) and clearAllowed lifts it.
/// </summary>
public class CustomRaycaster
{
    public static bool bLimited = false;
    public static List<GameObject> allowedList = new List<GameObject>();

    public static void addAllowed(GameObject go)
    {
        bLimited = true;
        if (go != null && !allowedList.Contains(go))
            allowedList.Add(go);
    }

    public static void clearAllowed()
    {
        bLimited = false;
        allowedList.Clear();
    }
}
