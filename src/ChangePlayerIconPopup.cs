/*
 * Shows a grid of 50 selectable player icons as toggles sharing one ToggleGroup, preselects the
 * current icon and applies the chosen one. initWindow clears the grid, spawns the toggles, turns
 * on the current icon's toggle and sizes the grid's RectTransform to fit. Every toggle change
 * stores that button's 1-based IconIdx in selectType. pressedChangeIconBtn writes selectType to
 * the local player data and the server, refreshes the top bar and switches the popup to the player
 * info view.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangePlayerIconPopup : MonoBehaviour 
{
	public GameObject				iconToggleBtn_prefab;

	public TopBar					topbar;
	public BasePopup				popupNode;

	public GridLayoutGroup			iconGrid;
	
	/// <summary>
	/// Starts at 0 and is only set when a toggle fires.
	/// </summary>
	private int selectType;
	
	public void initWindow()
	{
		resetGrid ();
		
		for( int i = 0; i < 50; ++i )
		{			
			GameObject iconObj = (GameObject)Instantiate (iconToggleBtn_prefab);
			UnityHelper.setParent (iconObj.transform, iconGrid.transform);
			iconObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
						
			// 버튼 토글링
			Toggle toggle = iconObj.GetComponent<Toggle>();
				
			// 버튼과 데이터 링크
			toggle.onValueChanged.AddListener((bool on) => {
					// The listener runs on both on and off changes, so selectType takes the index
					// of whichever toggle fired last.
					tempToggle(on); 
					pressedToggleBtn(iconObj);
			});
				
			// 버튼 그룹핑
			toggle.group = iconGrid.GetComponent<ToggleGroup>();
				
			LobbyIconToggleBtn iconToggle = iconObj.GetComponent<LobbyIconToggleBtn>();
			// Icons are 1-based, so child i shows icon i + 1; the toggleBtnIsOn call below
			// subtracts 1 to map back to the child position.
			iconToggle.IconIdx = i + 1;
				
			iconToggle.printIconImage();
		}
		
		// 현재 선택 메뉴 보이기
		toggleBtnIsOn (GlobalSingleton<GameData>.instance.PlayerData.IconIdx-1);

		resetGridSize (50);
	}
	
	// 1. 원하는 버튼에 IsOn 을 한다.
	public void toggleBtnIsOn( int tabIdx )
	{
		// 1. 그리드 내의 버튼을 레퍼런스로 가져온다.
		for( int childIdx = 0; childIdx < iconGrid.transform.childCount; childIdx++ )
		{
			// Children are in creation order, so childIdx equals IconIdx - 1; a tabIdx outside the
			// child range turns nothing on.
			Toggle toggle = iconGrid.transform.GetChild(childIdx).GetComponent<Toggle>();
			
			// 2. 아이콘 번호와 버튼 번호와 동일하게 On
			if( childIdx == tabIdx )
			{
				toggle.isOn = true;
			}
		}
	}

	// 1. 원하는 버튼에 IsOn 을 한다.
	public void toggleBtnIsOff( int tabIdx )
	{
		// 1. 그리드 내의 버튼을 레퍼런스로 가져온다.
		for( int childIdx = 0; childIdx < iconGrid.transform.childCount; childIdx++ )
		{
			// Works like toggleBtnIsOn but sets the matching toggle off.
			Toggle toggle = iconGrid.transform.GetChild(childIdx).GetComponent<Toggle>();
			
			// 2. 아이콘 번호와 버튼 번호와 동일하게 Off
			if( childIdx == tabIdx )
			{
				toggle.isOn = false;
			}
		}
	}

	public void tempToggle(bool isToggle)
	{
		
	}
	
	public void pressedToggleBtn( GameObject btnObj )
	{
		LobbyIconToggleBtn tglBtn = btnObj.GetComponent<LobbyIconToggleBtn>();
		
		selectType = tglBtn.IconIdx;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
	}
	
	// 1. 그리드를 리셋한다.
	public void resetGrid()
	{
		foreach( Transform child in iconGrid.transform )
		{
			Destroy( child.gameObject );
		}
		// Destroy only takes effect at the end of the frame, so detaching empties childCount at
		// once and new icons start at child index 0.
		iconGrid.transform.DetachChildren ();
	}
	
	public void resetGridSize( int count )
	{
		Vector2 cellSize = iconGrid.GetComponent<GridLayoutGroup>().cellSize;
		Vector2 spacing = iconGrid.GetComponent<GridLayoutGroup>().spacing;

		int constraintCout = iconGrid.GetComponent<GridLayoutGroup> ().constraintCount;
		// Rows round up. With count 50 and constraintCount 8, the remainder is 2, so the grid gets
		// 50 / 8 + 1 = 7 rows.
		int checkFloat = count % constraintCout;

		int totalCount = 0;
		if (checkFloat > 0)
			totalCount = count / constraintCout + 1;
		else 
			totalCount = count / constraintCout;

		int childCount = iconGrid.transform.childCount;
		
		// Width spans constraintCount cells plus the gaps between them, and height does the same
		// for the rows.
		float rectWidth = (cellSize.x * constraintCout) + (spacing.x * (constraintCout - 1));
		float rectHeight = (cellSize.y * totalCount) + (spacing.y * (totalCount-1));
		
		iconGrid.GetComponent<RectTransform> ().sizeDelta = new Vector2 (rectWidth, rectHeight);
	}
	
	public void pressedCloseBtn()
	{
		// 1. 사운드 출력.
		if (CGame.Instance.TimeDelay_is ())
			return;

		SoundManager.instance.PlaySound("eff_ui_botton_com");

		popupNode.closePopup();
	}
	
	public void pressedChangeIconBtn()
	{
		print ("pressedChangeIconBtn " + selectType);
		GlobalSingleton<GameData>.instance.PlayerData.changeIconName (selectType);
		MyServer.Instance.Rq_PlayerInfo_set_value ("iconIdx", selectType);

		topbar.updateTopBar ();

		// After showPopup(0), the active popup must carry a PlayerInfoPopup, or GetComponent
		// returns null and the next call throws.
		popupNode.showPopup (0);
		PlayerInfoPopup popup = popupNode.getActivePopup().GetComponent<PlayerInfoPopup>();
		popup.initWindow ();
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
		
	}
}
