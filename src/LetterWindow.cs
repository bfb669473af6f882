/*
 * Lists a player's unreceived letters. initLetterWindow stores the list and, when it is not null,
 * resetWindow rebuilds the slots. resetWindow destroys the old slots and creates one
 * LetterListSlot for each letter whose isReceived is zero or less. It wires each slot's accept
 * button to pressedAcceptBtn and sizes the vertical grid to the number of slots created.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using ExitGames.Client.Photon;

public class LetterWindow : MonoBehaviour
{
	public GameObject				letterListSlot_prefab;

	public GameObject				popupNode;

	public GameObject				letterListPanelObj;
	public GameObject				letterListNodeObj;
	
	private	List<NetLetterInfo>		netLetterInfoList;

	// 1. 우편 데이터 초기화
	public void initLetterWindow( List<NetLetterInfo> letterList )
	{
		// The list is kept by reference, so resetWindow shows its contents as they are when it
		// runs.
		netLetterInfoList = letterList;
		
		// A null list skips the rebuild and leaves any existing slots in place.
		if (netLetterInfoList != null)
		{
			resetWindow();
		}
	}
	

	public void resetWindow()
	{
		//1. grid 를 리셋하고
		resetGrid();
		
		// 2. 보유중인
		int childCount = 0;
		foreach (NetLetterInfo letterInfo in netLetterInfoList)
		{
			if( letterInfo.isReceived > 0 )
				continue;

			GameObject slotObj = (GameObject)Instantiate (letterListSlot_prefab);
			LetterListSlot listSlot = slotObj.GetComponent<LetterListSlot>();
			UnityHelper.setParent (listSlot.transform, letterListNodeObj.transform);
			listSlot.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			
			listSlot.initSlot (letterInfo);

			// listSlot is declared inside the loop, so each button's lambda reports its own slot.
			listSlot.acceptBtn.onClick.AddListener( () => pressedAcceptBtn(  listSlot.gameObject ) );

			childCount++;
		}
		
		resetGridSize (childCount);
	}

	public void resetGridSize( int count )
	{
		Vector2 cellSize = letterListNodeObj.GetComponent<GridLayoutGroup> ().cellSize;
		Vector2 spacing = letterListNodeObj.GetComponent<GridLayoutGroup> ().spacing;
		int childCount = letterListNodeObj.transform.childCount;
		
		float rectWidth = cellSize.x;
		// Height covers count rows and count - 1 gaps. For example, 4 letters with cell height 120
		// and spacing 10 give 510.
		float rectHeight = (cellSize.y * count) + (spacing.y * (count-1));


		letterListNodeObj.GetComponent<RectTransform> ().sizeDelta = new Vector2 (rectWidth, rectHeight);
	}

	public void resetGrid()
	{
		// 기존의 슬롯들 모두 파괴
		foreach( Transform child in letterListNodeObj.transform )
		{
			Destroy( child.gameObject );
		}
	}

	public void pressedAcceptBtn( GameObject slotObj)
	{
		// Presses during the CGame time delay are ignored before the loading indicator appears.
		if (CGame.Instance.TimeDelay_is ())
			return;

		LoadingGirl.instance.showLoadingGirl ();

		LetterListSlot slot = slotObj.GetComponent<LetterListSlot>();
	}
}
