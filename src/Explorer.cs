/*
 * Sets up the explorer scene: loads game data if needed, closes the popup, sets up the top bar
 * with its lobby back stack and shows the explorer window over the hidden ready panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Explorer : MonoBehaviour {

	public TopBar topbar;
	public BasePopup popupNode;
	public ExplorerWindow explorerWindow;
	public ReadyExplorer readyExplorer;

	void Start () {
		if (!GlobalSingleton<GameData>.instance.IsGameDataInit) {
			GlobalSingleton<GameData>.instance.initGameData ();
		}

		this.popupNode.GetComponent<BasePopup> ().closePopup ();

		this.topbar.initTopBar (15);
		this.topbar.changeStack ((int)ExplorerBackStack.Lobby);

		this.explorerWindow.gameObject.SetActive (true);
		this.readyExplorer.gameObject.SetActive (false);

		this.explorerWindow.initWindow ();

	}
	

	public void pressedBackBtn(){
		int backActionType = this.topbar.popBackAction ();

		UnityEngine.Debug.Log ("backActionType : " + backActionType);

		// 0 leaves for the lobby scene; 1 returns from the ready panel to the explorer window;
		// other values do nothing.
		switch(backActionType){
		case 0:
			LoadingGirl.instance.changeScene ("scLobby");
			break;
		case 1:
			this.topbar.CurStack = (int)ExplorerBackStack.Explorer;
			this.readyExplorer.gameObject.SetActive (false);
			this.explorerWindow.gameObject.SetActive (true);
			break;
		}
	}
}
