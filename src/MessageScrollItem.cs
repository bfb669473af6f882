using UnityEngine;

/// <summary>
/// Plain data record. The public fields let Unity's inspector show and save it.
/// </summary>
[System.Serializable]  //tag this class to show in inspector editor
public class MessageScrollItem
{
    public long uid;
    public int item_index;
    public string desc;
    public string time;
    public int state;
}
