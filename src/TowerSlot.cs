/*
 * One selectable tower mission slot. Start finds the Tower in the scene and wires the button. A
 * press, once confirmed in a yes/no window, makes this slot's mission the selection in TowerSelect
 * and resets the player's tower progress.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class TowerSlot : MonoBehaviour
{
    public int mission_index = 10001;

    public Button slot_btn;
    public GameObject slot_select;
    public GameObject slot_off;
    public Image boss_image;
    public Text name_text;
    public Text desc_text;

    int stage = 1;
    List<string> missionList;

    Tower kTower;
    bool slot_active = false;

    void Start ()
    {
        kTower = GameObject.Find("SceneTower").GetComponent<Tower>();
        stage = GlobalSingleton<GameData>.instance.PlayerData.kPlayer.kPlayerInfo.dungeon_cur - 10000;

        // This is set before Setup runs, so Setup hides slot_off.
        slot_active = true;

		Setup(mission_index);
    }

    void Setup(int _mission, bool _select = false)
    {
        // Removing listeners first keeps repeated Setup calls from stacking duplicate press
        // handlers.
        slot_btn.GetComponent<Button>().onClick.RemoveAllListeners();
        slot_btn.GetComponent<Button>().onClick.AddListener(() => { pressedSlot(); });

        mission_index = _mission;
        if (slot_active)
        {
            slot_off.SetActive(false);
        }
        else
        {
            slot_off.SetActive(true);
        }
        slot_select.SetActive(false);
        if (_select)
        {
            slot_select.SetActive(true);
        }
    }

    public void Select_set(bool _a)
    {
        if (_a)
        {
            slot_select.SetActive(true);
        }
        else
        {
            slot_select.SetActive(false);
        }
    }


    void Update () {
		
	}

    void pressedSlot()
    {
        print("pressedSlot  " + mission_index);

        // Presses do nothing on an inactive slot or on the mission already selected, so no dialog
        // opens.
        if (!slot_active)
        {
            return;
        }
        if(kTower.kTowerSelect.select_mission == mission_index)
        {
            return;
        }

        CGame.Instance.Window_yesno("Notice", CGameTable.Instance.Get_text(2145), (rt) =>
        {
            // Only a "no" answer aborts; any other reply applies the choice.
            if (rt == "no") return;
            kTower.kTowerSelect.select_mission = mission_index;
            kTower.kTowerSelect.Slot_select_set(mission_index);

            MyPlayer kPlayer = CGame.Instance.GetPlayer();
            // Choosing a new start mission zeroes tower_cur and tower_max on the local player.
            kPlayer.kPlayerInfo.tower_cur = 0;
            kPlayer.kPlayerInfo.tower_max = 0;

        });
    }
}
