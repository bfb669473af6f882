/*
 * Plain data for one friend row: name, icon, level and four hero entries. uid is the value the
 * row's button reports back.
 */
using UnityEngine;
using UnityEngine.UI; // Needed for UI

[System.Serializable]
public class RaidFriendScrollItem
{
	public long uid;
	public int player_uid;
	public string nicknmame;
	public int iconIdx;
	public int level_cur;
	public HeroInfo kHeroInfo1 = new HeroInfo();
	public HeroInfo kHeroInfo2 = new HeroInfo();
	public HeroInfo kHeroInfo3 = new HeroInfo();
	public HeroInfo kHeroInfo4 = new HeroInfo();
}
