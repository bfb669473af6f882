/*
 * Lists arena rankings as one ArenaRankSlot per NetPlayerInfo in a vertical grid sized to the
 * count. Each slot's button calls pressedSlotBtn. That method turns on only the chosen slot's
 * select mark and calls showDetailInfo for it, which has an empty body.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TotalArenaRankingWindow : MonoBehaviour {

	public GameObject arenaRankSlot_prefab;
	public GameObject slotGridObj;
	public Text myRankingLabel;
	public GameObject heroImageObj;
	public Text heroNameLabel;
	public Text heroLevelLabel;
	public Text todayWinLabel;
	public Text todayDefeatLabel;
	public Text todayVictoryPercentLabel;
	public Text accumWinLabel;
	public Text accumDefeatLabel;
	public Text accumVictoryPercentLabel;

	private List<NetPlayerInfo> netPvpRankingList;

	public void initWindow(List<NetPlayerInfo> retList){
		netPvpRankingList = retList;
		// A null list skips the rebuild, but slot 0 is still selected among whatever children the
		// grid already has; an empty grid selects nothing.
		if (netPvpRankingList != null) {
			resetWindow ();
		}

		pressedSlotBtn (0);
	}

	public void pressedSlotBtn(int slotIdx){
		UnityEngine.Debug.Log ("pressed slot : " + slotIdx);
		for (int i = 0; i < slotGridObj.transform.childCount; i++) {
			ArenaRankSlot rankSlot = slotGridObj.transform.GetChild (i).GetComponent<ArenaRankSlot> ();
			if (i == slotIdx) {
				rankSlot.selectMark.SetActive (true);
				showDetailInfo (i);
			} else {
				rankSlot.selectMark.SetActive (false);
			}
		}
	}

	public void showDetailInfo(int slotIdx){
		
	}

	public void resetWindow(){
		resetGrid ();

		int count = 0;
		foreach(NetPlayerInfo netInfo in netPvpRankingList){
			// Copied per iteration so each listener keeps its own index rather than the final
			// value of count.
			int slotIdx = count;
			ArenaRankSlot rankSlot = Object.Instantiate(arenaRankSlot_prefab).GetComponent<ArenaRankSlot> ();
			UnityHelper.setParent (rankSlot.transform, slotGridObj.transform, true);
			rankSlot.transform.localScale = new Vector3 (1f, 1f, 1f);

			rankSlot.initSlot (slotIdx, netInfo);
			rankSlot.GetComponent<Button> ().onClick.AddListener (() => pressedSlotBtn (slotIdx));

			count++;
		}
		resetGridSize (count);
	}

	public void resetGridSize(int count){
		Vector2 slotCellSize = slotGridObj.GetComponent<GridLayoutGroup> ().cellSize;
		Vector2 slotSpace = slotGridObj.GetComponent<GridLayoutGroup> ().spacing;

		int totalCount = slotGridObj.transform.childCount;
		float resizeWidth  = slotCellSize.x;
		// Example: 5 slots 80 high with spacing 4 give 5·80 + 4·4 = 416; width stays one cell.
		float resizeHeight = slotCellSize.y * count + slotSpace.y * (count - 1);
		slotGridObj.GetComponent<RectTransform> ().sizeDelta = new Vector2(resizeWidth, resizeHeight);
	}

	public void resetGrid(){
		// DestroyImmediate shrinks childCount at once, so the loop walks backwards to keep indices
		// valid.
		for (int i = slotGridObj.transform.childCount - 1; i >= 0; i--) {
			Object.DestroyImmediate (slotGridObj.transform.GetChild (i).gameObject);
		}
	}
}
