/*
 * Shows one letter's title and content and lays its rewards out in one horizontal row. initWindow
 * clears the old slots, then adds a LetterRewardSlot for each of battleTicket, coin and cash that
 * is positive, in that order. resizeGrid then widens the grid to fit the slots it created, so a
 * letter with all three rewards shows three cells.
 */
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;

public class LetterDetailPopup : MonoBehaviour
{
	public GameObject				letterRewardSlot_prefab;

	public BasePopup				popupNode;

	public Text 					title;
	public Text 					content;

	public GridLayoutGroup			rewardGrid;
	
	public void initWindow( NetLetterInfo info )
	{
		// 기존의 슬롯들 모두 파괴
		foreach( Transform child in rewardGrid.transform )
		{
			Destroy( child.gameObject );
		}
		// Destroyed slots would still count in childCount until the frame ends; detaching them
		// keeps resizeGrid from sizing for them.
		rewardGrid.transform.DetachChildren();
		
		title.text = info.title;
		
		content.text = info.content;

		// Only a positive amount gets a slot, so zero or negative rewards show no cell.
		if (info.battleTicket > 0) {
			GameObject obj = (GameObject)Instantiate (letterRewardSlot_prefab);
			LetterRewardSlot slot = obj.GetComponent<LetterRewardSlot> ();
			UnityHelper.setParent (slot.transform, rewardGrid.transform);
			slot.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			slot.printImage ("images/icon_gamepoint");
			slot.printValue (info.battleTicket);
		}

		if (info.coin > 0) {
			GameObject obj = (GameObject)Instantiate (letterRewardSlot_prefab);
			LetterRewardSlot slot = obj.GetComponent<LetterRewardSlot> ();
			UnityHelper.setParent (slot.transform, rewardGrid.transform);
			slot.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			slot.printImage ("images/icon_gamemoney");
			slot.printValue (info.coin);
		}

		if (info.cash > 0) {
			GameObject obj = (GameObject)Instantiate (letterRewardSlot_prefab);
			LetterRewardSlot slot = obj.GetComponent<LetterRewardSlot> ();
			UnityHelper.setParent (slot.transform, rewardGrid.transform);
			slot.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			slot.printImage ("images/icon_cash");
			slot.printValue (info.cash);
		}
		
		resizeGrid ();
	}

	public void resizeGrid()
	{
		int childCount = rewardGrid.transform.childCount;

		Vector2 cellSize = rewardGrid.GetComponent<GridLayoutGroup> ().cellSize;
		Vector2 spacing = rewardGrid.GetComponent<GridLayoutGroup> ().spacing;

		Vector2 rect = cellSize;
		// Width is the cells plus the gaps between them. For example, 3 slots of width 100 with
		// spacing 10 give 320; height stays one cell.
		rect.x = (cellSize.x * childCount) + (spacing.x * (childCount-1));

		rewardGrid.GetComponent<RectTransform> ().sizeDelta = rect;
	}
	
	public void pressedCloseBtn()
	{
		// Presses during the CGame time delay are ignored.
		if (CGame.Instance.TimeDelay_is ())
			return;
		
		popupNode.closePopup();
	}
}
