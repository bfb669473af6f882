/*
 * Serializable record of one recommended player's display fields for a row.
 */
using System;

[Serializable]
public class FriendRecScrollItem
{
	public long uid;
	public int player_uid;
	public string nicknmame;
	public string sLastDateTime;
	public int iconIdx;
	public int level_cur;
}
