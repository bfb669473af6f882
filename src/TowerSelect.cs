/*
 * Lets the player pick the tower start mission. Setup restores the saved choice, and at the end of
 * the frame it turns tab 1 on, which shows the boss slots and highlights the matching TowerSlot.
 * Slots call back into Slot_select_set when picked, and the start button hands select_mission to
 * kTowerMain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TowerSelect : MonoBehaviour
{
    public Tower kTower;
    public Toggle tab_1;
    public GameObject boss_slot_1;

    public int select_mission = 10001;
	void Start ()
    {
        Setup();
	}

 

    public void Setup()
    {
        select_mission = CGame.Instance.LocalDB_load("tower_start_mission", 10001);
        tab_1.onValueChanged.AddListener((value) => { onValueChanged_tab_1(value); });
        // Tab 1 is switched on after the end of the current frame rather than inside Setup itself.
        StartCoroutine("TowerSelectStart");
    }

    IEnumerator TowerSelectStart()
    {
        yield return new WaitForEndOfFrame();
        onValueChanged_tab_1(true);
    }

    void Update () {
		
	}

    public void pressed_TowerSelect_StartBtn()
    {
        kTower.topbar.changeStack(2);
        kTower.topbar.titleLabel.text = GlobalSingleton<Common>.instance.topbarTitleToString(7);

        kTower.kTowerSelect.gameObject.SetActive(false);
        kTower.kTowerMain.Setup(select_mission);
    }

    void onValueChanged_tab_1(bool isOn)
    {
        if (isOn)
        {
            print("tab_1");
            // The slot group is activated first because GetComponentsInChildren in Slot_select_set
            // does not return components on inactive objects.
            boss_slot_1.SetActive(true);
            Slot_select_set(select_mission);
        }
    }

    // select slot 선택 처리
    public void Slot_select_set(int _index)
    {
        // Only the slots whose mission_index equals _index are highlighted, and if none match,
        // every slot is cleared; for example, _index 10002 lights only the slot set to 10002.
        GameObject _boss_slot = boss_slot_1;

        TowerSlot[] goList = _boss_slot.GetComponentsInChildren<TowerSlot>();
        foreach (TowerSlot _slot in goList)
        {
            if(_slot.mission_index == _index)
            {
                _slot.Select_set(true);
            }
            else
            {
                _slot.Select_set(false);
            }
        }
        // Persists select_mission so the next Setup loads it back, with 10001 as the default when
        // nothing is saved.
        CGame.Instance.LocalDB_save("tower_start_mission", select_mission);
    }
}
