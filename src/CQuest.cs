/*
 * Tracks the player's current quest index in the shared GameData player info, advances it when
 * that quest is cleared, and switches scenes by quest location. QuestCheck clears a quest only if
 * the given index matches the current one. QuestClear then picks the next quest from the quest
 * table, stores it locally and on the server through SetCurrentQuest, and mails any reward.
 * Instance looks the component up in the scene the first time it is read and caches it.
 */
using UnityEngine;

public class CQuest : MonoBehaviour
{
    public static CQuest Instance
    {
        get
        {
            if (s_instance == null)
            {
                // If no CQuest exists in the scene this stays null, and the search runs again on
                // the next access.
                s_instance = FindObjectOfType(typeof(CQuest)) as CQuest;
            }

            return s_instance;
        }
    }

    private static CQuest s_instance = null;

	void Awake ()
    {
	}
	
	void Start ()
    {
    }

    public int GetCurrentQuest()
    {
        return GlobalSingleton<GameData>.instance.PlayerData.kPlayer.kPlayerInfo.quest_cur;
    }

    public void SetCurrentQuest(int _index)
    {
        GlobalSingleton<GameData>.instance.PlayerData.kPlayer.kPlayerInfo.quest_cur = _index;
        // The local player info is updated before the server request, so GetCurrentQuest returns
        // the new index straight away.
        MyServer.Instance.Rq_PlayerInfo_set_value("quest_cur", _index);
    }

    public bool QuestCheck(int _index)
    {
        if (GetCurrentQuest() == _index)
        {
            QuestClear(_index);
            return true;
        }
        return false;
    }
    public void QuestClear(int _index)
    {
        print("QuestEnd " + _index);
             
        TableInfo_quest kInfo = CGameTable.Instance.Get_TableInfo_quest(_index);

        // Fallback used when no table row has the cleared quest as its req_open. For example,
        // clearing quest 5 with a row {req_open 5, quest_index 6} gives 6, and if there is no such
        // row it gives 2000. Because of the break, only the first matching row counts.
        int _next = 2000;
        foreach (var one in CGameTable.Instance.kInfo_quest)
        {
            if (one == null)
                continue;

            if (one.req_open == _index)
            {
                _next = one.quest_index;
                break;
            }
        }
        // kInfo was read before the index changes, so the reward below belongs to the cleared
        // quest, not the next one.
        SetCurrentQuest(_next);

        //퀘스트 보상 지급
        if (kInfo.reward_index != 0)
        {
            string _title = "Quest reward";
            // The reward goes out as a message addressed to the player's own nickname. A
            // reward_index of 0 sends nothing.
            GlobalSingleton<GameData>.instance.PlayerData.Reward_to_message(GlobalSingleton<GameData>.instance.PlayerData.NickName, _title, kInfo.reward_index, kInfo.reward_count);
        }
    }
    public void Location(QuestLocation _lct)
    {
        // none, and any value without a case, leaves the current scene as it is.
        switch (_lct)
        {
            case QuestLocation.none:
                break;

            case QuestLocation.lobby:
                LoadingGirl.instance.changeScene("scLobby");
                break;

            case QuestLocation.shop:
                LoadingGirl.instance.changeScene("scStore");
                break;

            case QuestLocation.dungeon:
                LoadingGirl.instance.changeScene("scDungeon");
                break;

            case QuestLocation.tower:
                LoadingGirl.instance.changeScene("scTower");
                break;

            case QuestLocation.raid:
                LoadingGirl.instance.changeScene("scRaid");
                break;

            case QuestLocation.pvp:
                LoadingGirl.instance.changeScene("scPvp");
                break;

            case QuestLocation.heromanager:
                LoadingGirl.instance.changeScene("scHeroManager");
                break;

            case QuestLocation.inven:
                LoadingGirl.instance.changeScene("scInventory");
                break;
        }
    }
}
