using UnityEngine;

/// <summary>
/// Holds a mission index as a string and can reset its local position and scale.
/// </summary>
public class MissionBtn : MonoBehaviour
{
    string missionIdx;
    public string MissionIdx
    {
        get { return missionIdx; }
        set { missionIdx = value; }
    }

    /// <summary>
    /// Puts the button at its parent's origin with unit scale, ready to place after reparenting.
    /// </summary>
    public void resetTransform()
    {
        transform.localPosition = Vector3.zero;
        transform.localScale = new Vector3(1f, 1f, 1f);
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
