/*
 * Serializable data for one friend-request row, filled by FriendReqScrollList.AddButtons from a
 * FriendInfo.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class FriendReqScrollItem
{
    public long uid;
    public int player_uid;
    public string nicknmame;
    public string sLastDateTime;
    public int iconIdx;
    public int level_cur;
    //-------------------------------------------------------
}
