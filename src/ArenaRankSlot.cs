/*
 * Fills a rank-list row's name label and its "Lv. n" team-level label from a player info record.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaRankSlot : MonoBehaviour
{
    public int slotIdx;
    public Text rankLabel;
    public Text nameLabel;
    public Text teamLevelLabel;
    public GameObject selectMark;

    public void initSlot(int slotIdx, NetPlayerInfo info)
    {
        nameLabel.text = info.nickName;
        teamLevelLabel.text = "Lv. " + info.level.ToString();
    }
}
