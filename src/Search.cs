/*
 * Runs one search step of a mission map. Start sets the background, saved toggles and the gauge,
 * and a search, started by hand or in auto mode, runs processAction. processAction zooms the
 * background in four stages while the gauge climbs toward the next step's share. It then fades the
 * background and calls processSearching, which shows an enemy or rolls the reward table for at
 * most one item. Confirming the result window, by hand or after one second in auto mode, counts
 * the step and moves on. The processing flag and the open confirm window block a second search.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

public class Search : MonoBehaviour {

	public BasePopup popupNode;
	
	public GameObject itemBtn_prefab;

	public GameObject backgroundFixObj;
	public GameObject backgroundObj;
	public GameObject statusGageObj;
	public GameObject processBtnObj;
	public GameObject autoOnBtnObj;
	public GameObject autoOffBtnObj;
	public GameObject fastOnBtnObj;
	public GameObject fastOffBtnObj;

	public GameObject confirmObj;
	public GameObject itemGridObj;
	
	public Text mapdesc;
	public Text m_btn_text_item;
	public Text m_btn_text_enemy;
	public Text m_btn_text_ok;
	public Text m_btn_text_search ;

	//0 : nothing found, 1 : item, 2 : enemy
	public GameObject[] alertWindows;

	/// <summary>
	/// Gets one "type item count" entry for each reward won in this scene.
	/// </summary>
	List<string> resultTextList;

	/// <summary>
	/// True from processAction_start until fadeOut has shown the result.
	/// </summary>
	bool processing;

	/// <summary>
	/// Gauge fraction this step ends at; initStatusProcess caps it at 1.
	/// </summary>
	float completedPercent = 1.0f;

	/// <summary>
	/// Gauge fraction of steps already completed when the scene opened.
	/// </summary>
	float startGagePercent;

	Vector3 targetScale;
	Vector3 targetMove;
	/// <summary>
	/// Zoom stage reached so far (0 to 5); backgroundMove reads and advances it.
	/// </summary>
	int scaleCount;
	bool isScaleMove;

	/// <summary>
	/// Interpolation factor for lerpToScale, reset to 0 before each zoom stage.
	/// </summary>
	float accumTime;

	MissionManager missionManager;

	/// <summary>
	/// Kept in PlayerPrefs so the choice outlasts the scene; a missing key reads as 0, so auto mode
	/// starts off.
	/// </summary>
	public static bool bAutoProcess {
		get{
			return PlayerPrefs.GetInt("autoSearch") == 1;
		}
		set{
			PlayerPrefs.SetInt( "autoSearch", value?1:0 );
		}
	}
	
	public static bool bSpeedFast {
		get{
			return PlayerPrefs.GetInt("fastSpeed")==1;
		}
		set{
			// The search waits use WaitForSeconds, which runs on scaled time, so fast mode (scale
			// 2 against 1.2) shortens every pause and fade.
			Time.timeScale = value? SpeedFastTimeScale : 1.2f;
			PlayerPrefs.SetInt( "fastSpeed", value?1:0 );
		}
	}
	public static float SpeedFastTimeScale = 2;

	// Use this for initialization
	void Start () {
		// bgm start
		SoundManager.instance.PlayBGM ("bgm_explore");

		if(GlobalSingleton<GameData>.instance.IsGameDataInit == false)
		{
			GlobalSingleton<GameData>.instance.initGameData();
		}

		setAutoProcess( bAutoProcess );
		// The getter only reads the saved flag, so this call is what applies the time scale and
		// button state when the scene opens.
		setSpeedFast( bSpeedFast );

		popupNode.closePopup ();

		// The rest of the class assumes the current battle mode is a MissionManager.
		missionManager = GlobalSingleton<BattleModeManager>.instance.currentBattleMode () as MissionManager;
		
		string defBgName = "background/";
		string backgroundName = defBgName + missionManager.getBackgroundName();

		// background fix image set
		ImageHelper.setBackground (backgroundObj.GetComponent<Image>(), backgroundName);
		ImageHelper.setBackground (backgroundFixObj.GetComponent<Image>(), backgroundName);

		resultTextList = new List<string>();

		targetScale = new Vector3(1, 1, 1);
		targetMove = backgroundObj.transform.localPosition;
		scaleCount = 0;
		accumTime = 0; 

		// Must run after missionManager is set, since it reads the search counts.
		initStatusProcess ();
		hideAlertWindows ();

		mapdesc.text = missionManager.MapDesc;
		
		m_btn_text_item.text = CGameTable.Instance.Get_text (1066); // 아이템
		m_btn_text_enemy.text = CGameTable.Instance.Get_text (1067); // 적
		m_btn_text_ok.text = CGameTable.Instance.Get_text (1004); // 확인
		m_btn_text_search.text = CGameTable.Instance.Get_text (1068); // 탐색

		processing = false;
		// A mission carried over from the previous step forces auto mode on and saves it.
		if (GlobalSingleton<GameData>.instance.PlayerData.bMissionContinue) {
			setAutoProcess( true );
		}

		if (bAutoProcess) {
			processAction_start ();
		}
		
	}

	/**/
	void setAutoProcess(bool v){

		autoOnBtnObj.SetActive (v);
		autoOffBtnObj.SetActive (!v);
		// The manual search button is disabled while auto mode drives the searches.
		processBtnObj.GetComponent<Button> ().interactable = !v;

		bAutoProcess = v;
		PlayerPrefs.Save ();
	}

	/**/
	void setSpeedFast(bool fast){
		fastOnBtnObj.SetActive (fast);
		fastOffBtnObj.SetActive (!fast);

		bSpeedFast = fast;
		PlayerPrefs.Save ();
	}
	
	/* 상태 초기화*/
	public void initStatusProcess(){
		
		int allStageNum = missionManager.SearchCount;
		int completedStageNum = missionManager.CompletedSearchCount;
		
		startGagePercent = 0.0f;
		
		// Example: 5 searches with 2 done gives a start of 0.4 and a target of 0.6; with 5 of 5
		// done the start is 1.0 and the target stays 1.0.
		if (completedStageNum != 0) {
			startGagePercent = (float)completedStageNum / allStageNum;
		}
		
		completedPercent = 1.0f;
		
		if (completedStageNum + 1 <= allStageNum) {
			completedPercent = ((float)completedStageNum + 1) / allStageNum;	
		}
		if(completedPercent > 1.0f)
			completedPercent = 1.0f;
		
		BaseProgress statusGage = statusGageObj.GetComponent<BaseProgress>();
		
		statusGage.setProgressPercent (startGagePercent);
		statusGage.setProgressLabel ((int)(startGagePercent*100) + " %");
		statusGage.showProgressLabel (true);
		
	}

	// Update is called once per frame
	void Update () {
		if (isScaleMove) 
			lerpToScale();

	}
	
	/**/
	public void pressedSearchBtn(){

		if (CGame.Instance.TimeDelay_is ()) {
			return;
		}

		// Ignored while a search runs or its result window is still open.
		print ("pressedSearchBtn");
		if (processing)
			return;

		if (confirmObj.activeSelf)
			return;
			
		processAction_start ();
	}

	void processAction_start(){
				
		processing = true;
		Button searchBtn = processBtnObj.GetComponent<Button>();
		searchBtn.interactable = false;

		StartCoroutine (processAction ());

		SoundManager.instance.PlaySound ("eff_explore_move");
	}

	/**/
	public void pressedConfirmBtn(){

		if (CGame.Instance.TimeDelay_is ()) {
			return;
		}

		SoundManager.instance.PlaySound ("eff_ui_botton_com");

		if (missionManager.ActionType == (int)MapActionType.battle) {
			missionManager.CompletedSearchCount++;
			LoadingGirl.instance.changeScene("scBattle");
		}

		else {
			missionManager.CompletedSearchCount++;
			missionManager.nextAction();
		}
	}

	/**/
	bool itemCalculator(string itemPercent){

		// Invariant culture parses a decimal point the same way on every device locale.
		float percent = float.Parse (itemPercent, System.Globalization.CultureInfo.InvariantCulture);

		float randomValue = Random.Range (0.0f, 100.0f);

		// Example: "25" succeeds when the roll over 0 to 100 is at most 25, about one time in
		// four; 100 or more always succeeds.
		if (randomValue <= percent) {
			return true;
		}		

		return false;
	}

	/* move background per step */
	public void backgroundMove(){

		// Each call moves to the next zoom stage: scale 1.2, 1.4, 1.6, 1.8, 2.0, with the target
		// height alternating -50 and 50 and ending at 0. Once scaleCount reaches 5, further calls
		// change nothing.
		if (scaleCount == 0) {
			
			targetScale = new Vector3(1.2f, 1.2f, 1);
			targetMove.y = -50f;
			isScaleMove = true;
			scaleCount++;

		} else if(scaleCount == 1) {
			
			targetScale = new Vector3(1.4f, 1.4f, 1);
			targetMove.y = 50f;
			isScaleMove = true;
			scaleCount++;

		} else if(scaleCount == 2) {
			
			targetScale = new Vector3(1.6f, 1.6f, 1);
			targetMove.y = -50f;
			isScaleMove = true;
			scaleCount++;
			
		} else if(scaleCount == 3) {

			targetScale = new Vector3(1.8f, 1.8f, 1);
			targetMove.y = 50f;
			isScaleMove = true;
			scaleCount++;
			
		} else if(scaleCount == 4) {
			
			targetScale = new Vector3(2f, 2f, 1);
			targetMove.y = 0f;
			isScaleMove = true;
			scaleCount++;
		}	
	}

	public void lerpToScale(){

		accumTime += Time.deltaTime;

		// Lerp clamps its factor at 1, so once accumTime passes one second of scaled time the
		// background sits on its target.
		backgroundObj.transform.localScale = Vector3.Lerp (backgroundObj.transform.localScale, targetScale, accumTime);
		backgroundObj.transform.localPosition = Vector3.Lerp (backgroundObj.transform.localPosition, targetMove, accumTime);

	}

	/**/
	IEnumerator processAction(){

		BaseProgress statusGage = statusGageObj.GetComponent<BaseProgress>();
		
		// Example: from 0.4 to 0.6 the gauge shows 0.44, 0.48, 0.52 and 0.56 over four stages,
		// then jumps to exactly 0.6 below.
		float namPercent = completedPercent - startGagePercent;
		float deltaPercent = namPercent/5.0f;

		accumTime = 0;
		backgroundMove ();
		oneTermMove(deltaPercent);
		yield return new WaitForSeconds (0.2f);
		
		accumTime = 0;
		backgroundMove ();
		oneTermMove(deltaPercent*2);
		yield return new WaitForSeconds (0.15f);

		accumTime = 0;
		backgroundMove ();
		oneTermMove(deltaPercent*3);
		yield return new WaitForSeconds (0.1f);

		accumTime = 0;
		backgroundMove ();
		oneTermMove(deltaPercent*4);
		yield return new WaitForSeconds (0.2f);
		
		float percent = completedPercent;
		statusGage.setProgressPercent (percent);
		statusGage.setProgressLabel ((int)(percent*100) + " %");
		
		StartCoroutine (fadeOut (backgroundObj));
		
	}

	void oneTermMove(float deltaPercent){
		BaseProgress statusGage = statusGageObj.GetComponent<BaseProgress>();
		
		float percent = startGagePercent + deltaPercent;
		statusGage.setProgressPercent (percent);
		// The label is the fraction times 100, truncated to an integer.
		statusGage.setProgressLabel ((int)(percent*100) + " %");
	}

	IEnumerator fadeOut(GameObject obj){
		obj.GetComponent<Image> ().CrossFadeAlpha (0, 0.5f, false);
		yield return new WaitForSeconds (1.0f);
		
		// The result is shown before processing is cleared; the open confirm window still blocks a
		// new search.
		processSearching();
		
		processing = false;
	}

	/**/
	void processSearching() {
		// 보물상자, 몬스터 인지 단순 처리
		if (missionManager.ActionType == (int)MapActionType.battle) {
			showAlertWindow(2, bAutoProcess);

			// bgm stop
			SoundManager.instance.StopBGM ();

			SoundManager.instance.PlaySound ("eff_explore_getenemy");

		// 아이템 데이블을 참조
		} else if(missionManager.ActionType == (int)MapActionType.search){
			string rewardSequence = missionManager.ActionName;
			// The row holds triples from column 1 on: reward type, count, then success percent.
			// Entry i starts at 1 + 3i, so entry 2 uses columns 7 to 9.
			List<string> dataList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.RewardListSequence_dic, rewardSequence);

			bool isAchievedReward = false;
			
			for (int i = 0; i < 10; i++) {
				int rewardStartIndex;
				if (i == 0) {
					rewardStartIndex = 1;
				} else {
					rewardStartIndex = 1 + i * 3; // 10개 아이템을 보내지 않았는데 이후의 값들은 0으로 초기화 되지 않은 경우가 있으므로 이 작업 필요
				}
				int rewardTypEIndex = rewardStartIndex + 1;
				int rewardCountIndex = rewardTypEIndex + 1;
				
				string rewardType = dataList[rewardStartIndex];
				string rewardCount = dataList[rewardTypEIndex];
				string itemPercent = dataList[rewardCountIndex];
				
				// A type of "0" marks the end of the entries in this row.
				if(rewardType == "0")
					break;

				int rewardTypeInt = int.Parse(rewardType);
				// When the player owns 500 or more equipment items, an equipment entry
				// ends the whole roll, and later entries are not tried.
				if ( GlobalSingleton<GameData>.instance.PlayerData.isEquip(rewardTypeInt) && GlobalSingleton<GameData>.instance.PlayerData.EquipItem_count() >= 500 ){
					break;
				}
				
				// The first entry that succeeds is granted and ends the loop, so one search yields
				// at most one reward.
				if (itemCalculator(itemPercent)) {
					showAlertWindow(1, bAutoProcess);

					string resultText = rewardType + " item " + rewardCount;
					resultTextList.Add(resultText);

					// 10개 미만의 튜플이 오는 경우 notValid가 초기화 되지 않았으므로 튜플의 앞 숫자가 0이면 해당 튜플은 없는 것으로 판단한다. 

					CGame.Instance.RewardButtonDisplay( int.Parse(rewardType), int.Parse(rewardCount), itemBtn_prefab, itemGridObj );
					GlobalSingleton<GameData>.instance.PlayerData.Reward_to_player (int.Parse(rewardType), int.Parse(rewardCount), true);

					SoundManager.instance.PlaySound ("eff_explore_success");

					isAchievedReward = true;
					break;
				} 
				
			}

			// No entry succeeded, or the row ended first, so the "nothing found" window is shown.
			if (!isAchievedReward) {
				showAlertWindow(0, bAutoProcess);
				SoundManager.instance.PlaySound ("eff_explore_fail");
			}
		}
	}
	
	void hideAlertWindows(){

		foreach (GameObject window in alertWindows) {
			window.SetActive (false);
		}

		confirmObj.SetActive (false);
	}
	
	void showAlertWindow(int alertType, bool isAuto) {
		// alertType indexes alertWindows: 0 nothing found, 1 item, 2 enemy. Every other window is
		// hidden.
		for (int i = 0; i < alertWindows.Length; i++) {
			if( i == alertType ){
				alertWindows[i].SetActive(true);
			} else{
				alertWindows[i].SetActive(false);
			}
		}

		confirmObj.SetActive (true);

		if (isAuto) {
			// In auto mode the result confirms itself after one second of scaled time.
			StartCoroutine (confirmAfter( 1 ));
		}
	}

	/* 자동일때 */
	IEnumerator confirmAfter(float t){
		yield return new WaitForSeconds (t);
		pressedConfirmBtn ();
	}
	
	/**/
	public void pressedPauseBtn(){
		
		SoundManager.instance.PlaySound ("eff_ui_botton_com");
		
		popupNode.showPopup (0);

	}

	/**/
	public void pressedStopSearchBtn(){

		if (CGame.Instance.TimeDelay_is ()) {
			return;
		}

		popupNode.closePopup ();

		// Clearing the flag stops the next scene from forcing auto mode.
		GlobalSingleton<GameData>.instance.PlayerData.bMissionContinue = false;
		
		LoadingGirl.instance.changeScene ("scWorldMap");
	}
	/**/
	public void pressedContinueBtn(){

		if (CGame.Instance.TimeDelay_is ()) {
			return;
		}

		popupNode.closePopup ();

	}
	
	/**/
	public void pressedAutoOnBtn(){

		if (CGame.Instance.TimeDelay_is ()) {
			return;
		}

		// Turns auto mode off; a search already running still finishes.
		setAutoProcess( false );
	}
	
	/**/
	public void pressedAutoOffBtn(){

		if (CGame.Instance.TimeDelay_is ()) 
			return;
		
		if (processing)
			return;

		if (confirmObj.activeSelf)
			return;

		// Turning auto on also starts a search at once, so the guards above match
		// pressedSearchBtn.
		setAutoProcess (true);
		processAction_start ();
	}
	
	/**/
	public void pressedFastOnBtn(){

		if (CGame.Instance.TimeDelay_is ()) {
			return;
		}

		setSpeedFast (false);
	}
	
	/**/
	public void pressedFastOffBtn(){
		if (CGame.Instance.TimeDelay_is ()) {
			return;
		}
		setSpeedFast (true);
	}

}
