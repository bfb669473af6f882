/*
 * Drives two game screens and the mission logic behind one of them, plus a small button that shows
 * or hides itself. In the summon flow, CastMain switches between the selection screen (CastInit),
 * the animated reveal (CastDisplay) and the result (CastResult), and these share
 * CastMain.kCastList: CastDisplay fills it, and both the reveal and the result read entry 0. In
 * the Dark Area flow, DarkArea.Start sets the battle mode and opens the dungeon windows, and
 * ReadyDungeonWindow.initWindow reads a mission row and gets a list of unique enemies from
 * DarkAreaManager. Its start button then calls startMission, which goes through the waves one
 * battle scene at a time through nextAction and battleCompleted and ends in scResult. Mission
 * state (missionList, actionCount, isMissionCompleted) lives on the manager between those scene
 * changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#region // class TargetButton
/// <summary>
/// Holds a battle index, a position type and a dead flag for one on-screen target, and shows or
/// hides its own GameObject; nothing in this class reads the stored values.
/// </summary>
public class TargetButton : MonoBehaviour
{
    int battleIdx;
    int positionType;

    bool isDead = false;

    public int BattleIdx { get => battleIdx; set => battleIdx = value; }
    public int PositionType { get => positionType; set => positionType = value; }
    public bool IsDead { get => isDead; set => isDead = value; }

    public void showTargetBtn()
    {
        gameObject.SetActive(true);
    }

    public void hideTargetBtn()
    {
        gameObject.SetActive(false);
    }
}
#endregion

#region // class CastDetail
public class CastDetail : MonoBehaviour
{
    /// <summary>
    /// The index is only printed; the panel shows the same content for every cast index passed in
    /// by CastInit.OnClick_detail.
    /// </summary>
    public void Setup(int _index)
    {
        print("CastDetail Setup " + _index);

        gameObject.SetActive(true);
    }

    public void OnClick_close()
    {
        gameObject.SetActive(false);
    }
}
#endregion

#region // class CastDisplay
public class CastDisplay : MonoBehaviour
{
    /// <summary>
    /// Owns kCastList, which Setup fills and CastResult later reads, so both must point at the same
    /// CastMain.
    /// </summary>
    public CastMain kCastMain;
    public CastResult kCastResult;

    public GameObject skip_btn;
    public GameObject ok_btn;
    public GameObject EffectNode;
    public GameObject HeroNode;
    public GameObject HeroInfo;

    public Text m_hero_name;
    public Image m_hero_attr;
    public GameObject m_hero_starGrid;
    public GameObject m_hero_starImage_prefab;

    /// <summary>
    /// display_effect is reset in Setup, and display_hero holds the index used to build the hero
    /// shown once the effect has played.
    /// </summary>
    int display_effect = 0;
    int display_hero = 0;

    /// <summary>
    /// Resets the reveal screen and starts the timed sequence: one effect, then about 4 seconds
    /// later the hero, and only then the OK button.
    /// </summary>
    public void Setup()
    {
        gameObject.SetActive(true);
        // The result panel from an earlier summon is still active after CastResult.OnClick_ok, so
        // it is hidden here at the start of each new summon.
        kCastResult.gameObject.SetActive(false);

        skip_btn.SetActive(false);
        ok_btn.SetActive(false);
        HeroInfo.SetActive(false);

        // Both nodes are emptied so the hero model and effects from an earlier summon do not stay
        // under the new ones.
        CGame.Instance.GameObject_del_child(HeroNode);
        CGame.Instance.GameObject_del_child(EffectNode);

        // The only entry added has index 1, so the hero shown here and the frame in CastResult are
        // both built from the key "1".
        RewardInfo kInfo = new RewardInfo();
        kInfo.index = 1;
        kCastMain.kCastList.Clear();
        kCastMain.kCastList.Add(kInfo);

        // An entry is always added before index 0 is read, so the list is never empty here.
        // The list is cleared at the start of each summon, so index 0 is this summon's entry,
        // and so is the hero shown.
        display_hero = kCastMain.kCastList[0].index;
        display_effect = 0;

        // A zero delay still goes through WaitForSeconds, so the effect starts on a later frame
        // and not inside Setup.
        StartCoroutine(EffectStart(0.0f));
    }

    /// <summary>
    /// Starts the reward effect under EffectNode and waits a fixed 4 seconds before starting the
    /// hero reveal, so the hero appears partway through that effect.
    /// </summary>
    IEnumerator EffectStart(float scaleDuration)
    {
        yield return new WaitForSeconds(scaleDuration);

        GameObject EffectObj = CGame.Instance.EffectStart("raid_reward_effect", 6.0f, EffectNode.transform);

        yield return new WaitForSeconds(4.0f);

        StartCoroutine(HeroDisplayStart(0.0f));
    }

    /// <summary>
    /// Builds a Hero from display_hero and fills the name, attribute icon and star row, then turns
    /// on HeroInfo and the OK button together.
    /// </summary>
    IEnumerator HeroDisplayStart(float scaleDuration)
    {
        yield return new WaitForSeconds(scaleDuration);

        Hero kHero = new Hero();
        kHero.initHero(display_hero.ToString(), 0, 1);
        GameObject EffectObj = CGame.Instance.EffectStart("effect4_pvp_victory", 6.0f, EffectNode.transform);
        CGame.Instance.HeroImage_set(kHero, HeroNode.transform);
        m_hero_name.text = kHero.HeroName;
        m_hero_attr.sprite = Resources.Load<Sprite>(GlobalSingleton<Common>.instance.attrTypeToImageName(kHero.Attr));

        // The star grid is cleared first so the count matches this hero; for example, a hero with
        // Star 3 ends with exactly three star images.
        CGame.Instance.GameObject_del_child(m_hero_starGrid);
        for (int i = 0; i < kHero.Star; i++)
        {
            GameObject starObj = Instantiate(m_hero_starImage_prefab) as GameObject;
            UnityHelper.setParent(starObj.transform, m_hero_starGrid.transform, true);
            // setParent is followed by a reset to unit scale so each star keeps its prefab size
            // under the grid.
            starObj.transform.localScale = new Vector3(1, 1, 1);
        }

        HeroInfo.SetActive(true);

        ok_btn.SetActive(true);
    }

    /// <summary>
    /// Both buttons open the same result screen, and the reveal screen is left active behind it.
    /// </summary>
    public void OnClick_skip()
    {
        kCastResult.Setup();
    }

    public void OnClick_ok()
    {
        kCastResult.Setup();
    }
}
#endregion

#region // class CastInit
/// <summary>
/// Lets the player pick a summon type from a scroll list and start a summon from one of three
/// slots, each slot setting CastMain.cast_slot before handing control to CastMain.
/// </summary>
public class CastInit : MonoBehaviour
{
    public CastMain kCastMain;
    public CastDetail kCastDetail;

    public Image summon_image;
    public Button detail_btn;
    public Text cast1_name;
    public Text cast1_desc;
    public Text cast2_name;
    public Text cast2_desc;
    public Text cast3_name;
    public Text cast3_desc;

    int cast1_pay = 0;
    int cast2_pay = 0;
    int cast3_pay = 0;

    public CastScrollList kCastScrollList;

    /// <summary>
    /// Every time the screen opens, it goes back to cast type 7001, whatever type was chosen
    /// before.
    /// </summary>
    public void Setup()
    {
        gameObject.SetActive(true);

        SetCast(7001);
    }

    /// <summary>
    /// The scroll list passes the chosen row's uid as a long; the cast to int truncates it under
    /// C#'s default unchecked conversion, and the result is used as the cast table index.
    /// </summary>
    void OnEvent_Scroll(long _uid, string _order)
    {
        print("OnEvent_Scroll " + _uid + " " + _order);

        SetCast((int)_uid);

    }

    /// <summary>
    /// Stores the index on CastMain for the detail button, rebuilds the scroll list around it, then
    /// fills the banner, the three slot names and descriptions, and the three prices from that cast
    /// table row.
    /// </summary>
    void SetCast(int _index)
    {
        kCastMain.cast_index = _index;

        // The scroll list is set up again on every selection with a new callback, so a scroll
        // event always comes back through OnEvent_Scroll and into SetCast.
        kCastScrollList.Setup(new CastScrollList.EventCallback(OnEvent_Scroll), _index);

        TableInfo_cast kInfo = CGameTable.Instance.Get_TableInfo_cast(_index);

        // Only indexes 7001 to 7004 change the banner; any other index leaves the sprite from the
        // previous selection.
        if (kInfo.index == 7001)
        {
            summon_image.sprite = Resources.Load("cast/Summon_Hero", typeof(Sprite)) as Sprite;
        }

        if (kInfo.index == 7002)
        {
            summon_image.sprite = Resources.Load("cast/Summon_Equipment", typeof(Sprite)) as Sprite;
        }
        if (kInfo.index == 7003)
        {
            summon_image.sprite = Resources.Load("cast/Summon_Accessory", typeof(Sprite)) as Sprite;
        }

        if (kInfo.index == 7004)
        {
            summon_image.sprite = Resources.Load("cast/Summon_item", typeof(Sprite)) as Sprite;
        }

        cast1_name.text = kInfo.cast1_name;
        cast1_desc.text = kInfo.cast1_desc;

        cast2_name.text = kInfo.cast2_name;
        cast2_desc.text = kInfo.cast2_desc;

        cast3_name.text = kInfo.cast3_name;
        cast3_desc.text = kInfo.cast3_desc;

        // The prices are stored from the table row; the slot buttons do not compare them with
        // anything before a summon starts.
        cast1_pay = kInfo.cast1_pay;
        cast2_pay = kInfo.cast2_pay;
        cast3_pay = kInfo.cast3_pay;

    }

    void Update()
    {

    }

    public void OnClick_detail()
    {
        kCastDetail.Setup(kCastMain.cast_index);
    }

    /// <summary>
    /// The three slot handlers differ only in the slot number written to CastMain before the reveal
    /// starts.
    /// </summary>
    public void OnClick_1()
    {
        kCastMain.cast_slot = 1;
        kCastMain.CastDisplay_start();
    }

    public void OnClick_2()
    {
        kCastMain.cast_slot = 2;
        kCastMain.CastDisplay_start();
    }

    public void OnClick_3()
    {
        kCastMain.cast_slot = 3;
        kCastMain.CastDisplay_start();
    }
}
#endregion

#region // class CastMain
/// <summary>
/// Switches the summon UI between the selection screen and the reveal screen and holds the state
/// they share: the chosen cast type, the chosen slot and the list of summoned rewards.
/// </summary>
public class CastMain : MonoBehaviour
{
    public CastInit kCastInit;
    public CastDisplay kCastDisplay;

    public int cast_index;
    public int cast_slot;

    public List<RewardInfo> kCastList = new List<RewardInfo>();

    void Start()
    {
        // The list starts empty on scene start; CastDisplay.Setup fills it again before anything
        // reads index 0.
        kCastList.Clear();

        CastInit_start();
    }

    /// <summary>
    /// Hides the reveal screen and reopens the selection screen, which also resets the selection to
    /// type 7001.
    /// </summary>
    public void CastInit_start()
    {
        kCastDisplay.gameObject.SetActive(false);

        kCastInit.Setup();
    }

    /// <summary>
    /// The order matters: the selection screen is hidden first, then CastDisplay.Setup fills
    /// kCastList and starts the coroutines.
    /// </summary>
    public void CastDisplay_start()
    {
        kCastInit.gameObject.SetActive(false);

        kCastDisplay.Setup();
    }

    void Update()
    {

    }
}
#endregion

#region // class CastResult
/// <summary>
/// Shows the summoned hero as a single HeroFrame in a grid and returns to the selection screen on
/// OK.
/// </summary>
public class CastResult : MonoBehaviour 
{
    public CastMain kCastMain;

    public GameObject heroFrame_Grid;
    public GameObject heroFrame_prefab;

	/// <summary>
	/// Reads kCastList[0], so it needs CastDisplay.Setup to have run first; on an empty list the
	/// indexer throws ArgumentOutOfRangeException.
	/// </summary>
	public void Setup () 
    {
        gameObject.SetActive(true);

        // The grid is emptied before one frame is added, so repeated results show one frame and
        // not a growing row.
        CGame.Instance.GameObject_del_child(heroFrame_Grid);
        GameObject tempObj = Instantiate(heroFrame_prefab) as GameObject;
        UnityHelper.setParent(tempObj.transform, heroFrame_Grid.transform, true);
        tempObj.transform.localScale = Vector3.one;

        HeroFrame heroFrame = tempObj.GetComponent<HeroFrame>();

        int hero_index = kCastMain.kCastList[0].index;
        heroFrame.Setup(hero_index.ToString());
	}

	void Update () 
    {
	}

    /// <summary>
    /// Goes back through CastMain.CastInit_start; this panel stays active until the next
    /// CastDisplay.Setup hides it.
    /// </summary>
    public void OnClick_ok()
    {
        kCastMain.CastInit_start();
    }
}
#endregion

#region // class DarkArea
/// <summary>
/// Sets up the Dark Area scene: localized labels, three slot images for the stored day value, the
/// top bar, the battle mode, and the choice between the dungeon select window and the ready window.
/// </summary>
public class DarkArea : MonoBehaviour
{
    public TopBar topbar;
    public BasePopup popupNode;
    public SelectDungeonWindow selectDungeonWindow;
    public ReadyDungeonWindow readyDungeonWindow;
    public GameObject deckWindowObj;

    public UnityEngine.UI.Image Slot1_image;
    public UnityEngine.UI.Image Slot2_image;
    public UnityEngine.UI.Image Slot3_image;

    public UnityEngine.UI.Text m_btn_text_remain;
    public UnityEngine.UI.Text m_btn_text_start1;
    public UnityEngine.UI.Text m_btn_text_start2;
    public UnityEngine.UI.Text m_btn_text_start3;
    public UnityEngine.UI.Text m_btn_text_deck;

    public UnityEngine.UI.Text m_btn_text_name;
    public UnityEngine.UI.Text m_btn_text_desc;
    public UnityEngine.UI.Text m_btn_text_monster;
    public UnityEngine.UI.Text m_btn_text_reward;

    public UnityEngine.UI.Text m_btn_text_remain2;
    public UnityEngine.UI.Text m_btn_text_battlestart;

    void Start()
    {
        // Game data is loaded only once, so opening this scene again does not reload it.
        if (!GlobalSingleton<GameData>.instance.IsGameDataInit)
            GlobalSingleton<GameData>.instance.initGameData();

        m_btn_text_remain.text = CGameTable.Instance.Get_text(2081);
        // All three start buttons use the same text entry, as do the two remaining-count labels.
        m_btn_text_start1.text = CGameTable.Instance.Get_text(2080);
        m_btn_text_start2.text = CGameTable.Instance.Get_text(2080);
        m_btn_text_start3.text = CGameTable.Instance.Get_text(2080);
        m_btn_text_deck.text = CGameTable.Instance.Get_text(1024);

        m_btn_text_name.text = CGameTable.Instance.Get_text(2088);
        m_btn_text_desc.text = CGameTable.Instance.Get_text(2089);
        m_btn_text_monster.text = CGameTable.Instance.Get_text(1062);
        m_btn_text_reward.text = CGameTable.Instance.Get_text(1063);

        m_btn_text_remain2.text = CGameTable.Instance.Get_text(2081);

        m_btn_text_battlestart.text = CGameTable.Instance.Get_text(1064);


        print("day  :" + GlobalSingleton<GameData>.instance.PlayerData.DarkAreaDay);
        print("count:" + GlobalSingleton<GameData>.instance.PlayerData.DarkAreaCount);

        int days = GlobalSingleton<GameData>.instance.PlayerData.DarkAreaDay;
        // Values outside 0 to 6 match no case, so the slot images keep the sprites set in the
        // scene.
        switch (days)
        {
            case 0://일요일
                Slot1_image.sprite = Resources.Load("darkarea/Dark_Sunday_1", typeof(Sprite)) as Sprite;
                Slot2_image.sprite = Resources.Load("darkarea/Dark_Sunday_2", typeof(Sprite)) as Sprite;
                Slot3_image.sprite = Resources.Load("darkarea/Dark_Sunday_3", typeof(Sprite)) as Sprite;
                break;
            case 1://월요일
                Slot1_image.sprite = Resources.Load("darkarea/Dark_Monday_1", typeof(Sprite)) as Sprite;
                Slot2_image.sprite = Resources.Load("darkarea/Dark_Monday_2", typeof(Sprite)) as Sprite;
                Slot3_image.sprite = Resources.Load("darkarea/Dark_Monday_3", typeof(Sprite)) as Sprite;
                break;
            case 2://화요일
                Slot1_image.sprite = Resources.Load("darkarea/Dark_Tuesday_1", typeof(Sprite)) as Sprite;
                Slot2_image.sprite = Resources.Load("darkarea/Dark_Tuesday_2", typeof(Sprite)) as Sprite;
                Slot3_image.sprite = Resources.Load("darkarea/Dark_Tuesday_3", typeof(Sprite)) as Sprite;
                break;
            case 3://수요일
                Slot1_image.sprite = Resources.Load("darkarea/Dark_Wednesday_1", typeof(Sprite)) as Sprite;
                Slot2_image.sprite = Resources.Load("darkarea/Dark_Wednesday_2", typeof(Sprite)) as Sprite;
                Slot3_image.sprite = Resources.Load("darkarea/Dark_Wednesday_3", typeof(Sprite)) as Sprite;
                break;
            case 4://목요일
                Slot1_image.sprite = Resources.Load("darkarea/Dark_Thursday_1", typeof(Sprite)) as Sprite;
                Slot2_image.sprite = Resources.Load("darkarea/Dark_Thursday_2", typeof(Sprite)) as Sprite;
                Slot3_image.sprite = Resources.Load("darkarea/Dark_Thursday_3", typeof(Sprite)) as Sprite;
                break;
            case 5://금요일
                Slot1_image.sprite = Resources.Load("darkarea/Dark_Friday_1", typeof(Sprite)) as Sprite;
                Slot2_image.sprite = Resources.Load("darkarea/Dark_Friday_2", typeof(Sprite)) as Sprite;
                Slot3_image.sprite = Resources.Load("darkarea/Dark_Friday_3", typeof(Sprite)) as Sprite;
                break;
            case 6://토요일
                Slot1_image.sprite = Resources.Load("darkarea/Dark_Saturday_1", typeof(Sprite)) as Sprite;
                Slot2_image.sprite = Resources.Load("darkarea/Dark_Saturday_2", typeof(Sprite)) as Sprite;
                Slot3_image.sprite = Resources.Load("darkarea/Dark_Saturday_3", typeof(Sprite)) as Sprite;
                break;
        }

        popupNode.GetComponent<BasePopup>().closePopup();

        // The stack starts at 1 here, and pressedBackBtn sets it back to 1 when it returns from
        // the ready window.
        topbar.initTopBar((int)SceneTypeSequence.DarkArea);
        topbar.changeStack(1);
        topbar.titleLabel.text = GlobalSingleton<Common>.instance.topbarTitleToString((int)TopbarTitleType.DarkArea);

        // The mode is set on both the manager and the player data before the windows are opened,
        // so code that runs later in this scene reads Dark Area mode.
        GlobalSingleton<BattleModeManager>.instance.BattleMode = (int)BattleModeType.DarkArea;
        GlobalSingleton<GameData>.instance.PlayerData.BattleMode = (int)BattleModeType.DarkArea;

        selectDungeonWindow.gameObject.SetActive(true);
        selectDungeonWindow.initWindow();

        // Only the select window is shown at first; the ready window is opened from there.
        readyDungeonWindow.gameObject.SetActive(false);
    }

    public void pressedBackBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))     //모바일버튼 연타 방지
            return;

        // The top bar decides what Back means: 1 saves the Dark Area count to the server and
        // returns to the lobby, 2 goes from the ready window back to the select window, and any
        // other value does nothing.
        int backAction = topbar.popBackAction();
        Debug.Log("backActionType : " + backAction);
        switch (backAction)
        {
            case 1:
                MyServer.Instance.Rq_PlayerInfo_set_darkarea(GlobalSingleton<GameData>.instance.PlayerData.DarkAreaCount);
                LoadingGirl.instance.changeScene("scLobby");
                break;
            case 2:
                topbar.CurStack = 1;
                readyDungeonWindow.gameObject.SetActive(false);
                selectDungeonWindow.gameObject.SetActive(true);
                break;
        }
    }

    public void pressedDeckBtn()    //덱 설정 버튼 누르면.
    {
        SoundManager.instance.PlaySound("eff_ui_botton_com");
        // The window is activated before resetDeckWindow so the reset runs on an active object.
        deckWindowObj.SetActive(true);
        deckWindowObj.GetComponent<DeckWindow>().resetDeckWindow();
    }
}
#endregion

#region // class DarkAreaManager
/// <summary>
/// Runs one Dark Area mission as a fixed series of battles: it stores the mission row, counts the
/// battles done, loads a battle scene for each wave and loads scResult when the mission ends.
/// </summary>
public class DarkAreaManager : BaseBattleMode
{
    #region // 미션 시작.
    public override void startMission(int missionIdx)
    {
        GlobalSingleton<BattleModeManager>.instance.BattleMode = (int)BattleModeType.DarkArea;
        MissionIdx = missionIdx;
        // The mission row read here is kept in missionList and used by nextAction and the reward
        // and background getters until the next startMission.
        missionList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.DarkAreaListSequence_dic, missionIdx.ToString());
        isInitHpMp = false;     //행동 시작 최초이므로 체력 초기화 필요..
        actionCount = 0;
        isMissionCompleted = false;
        nextAction();
    }
    #endregion

    /// <summary>
    /// Starts over from the first wave of the same mission, with the counters reset by
    /// startMission.
    /// </summary>
    public override void missionRetry()
    {
        Debug.Log("Mission retry......!!");
        startMission(missionIdx);
    }

    #region // 전투 종료.
    /// <summary>
    /// A win moves to the next wave, or ends the mission after the last one; a loss goes straight
    /// to the result scene with isMissionCompleted false.
    /// </summary>
    public override void battleCompleted(bool isWin)
    {
        if (isWin)
            nextAction();
        else
            missionFailed();
    }
    #endregion

    #region // 미션 다음 행동
    public override void nextAction()
    {
        // The count is raised before the check, so with DarkAreaWaveMax at 3 the fourth call ends the
        // mission instead of loading a battle; startMission resets it to 0 so that its own call to
        // nextAction loads the first battle.
        actionCount++;      //배틀행동카운트 올려줌..
        if (actionCount > Constants.DarkAreaWaveMax)
        {
            missionCompleted();
            return;
        }
        // actionCount is 1-based here, so the first battle reads firstWave itself; for
        // actionCount 1, 2 and 3 the row offsets are firstWave, firstWave+1 and
        // firstWave+2, so the three battle columns must sit next to each other in the mission
        // row.
        int actionSequence = (int)DarkAreaListSequence.firstWave + (actionCount - 1);      //실제 리스트의 번호.
        battleMonsterIdx = missionList[actionSequence];
        LoadingGirl.instance.changeScene("scBattle");
    }
    #endregion 

    #region // 미션 클리어
    /// <summary>
    /// The result scene is loaded with isMissionCompleted set to true, and missionFailed loads the
    /// same scene with it set to false.
    /// </summary>
    public override void missionCompleted()
    {
        Debug.Log("DarkArea Mission completed .... ");
        isMissionCompleted = true;
        LoadingGirl.instance.changeScene("scResult");
    }
    #endregion

    #region // 미션 실패.
    public override void missionFailed()
    {
        isMissionCompleted = false;
        LoadingGirl.instance.changeScene("scResult");
    }
    #endregion

    #region // 전투 몬스터 인덱스 정렬.
    /// <summary>
    /// Fills and returns the manager's shared missionEnemys list, so a caller that keeps the
    /// returned list sees it cleared and refilled on the next call.
    /// </summary>
    public override List<string> enemyIdxList(string missionIdx)
    {
        battleEnemyIdxSort(missionIdx);
        return missionEnemys;
    }

    public override void battleEnemyIdxSort(string missionIdx)
    {
        // This local row hides the missionList field, so the enemy list is built for any mission
        // index passed in, even before startMission has set the field.
        List<string> missionList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.DarkAreaListSequence_dic, missionIdx);
        if (missionEnemys != null)
            missionEnemys.Clear();

        // Walks all three waves, with wave i reading the battle column firstWave + (i - 1), the
        // same mapping nextAction uses.
        for (int i = 1; i <= 3; i++)
        {
            int actionNowIdx = (int)DarkAreaListSequence.firstWave + (i - 1);
            Debug.Log("----ActionSequence : " + actionNowIdx);
            string battleMonsterIdx = missionList[actionNowIdx];
            List<string> battleMonster = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.BattleMonsterListSequence_dic, battleMonsterIdx);
            for (int j = 0; j < 3; j++)
            {
                // Grid slots are spread evenly in the monster row, with a step of enemy_idx2 minus
                // enemy_idx1. With enemy_idx1 at 1 and enemy_idx2 at 4, slots j = 0, 1, 2
                // read columns 1, 4 and 7.
                int enemyIdx = (int)BattleMonsterListSequence.enemy_idx1 + (j * ((int)BattleMonsterListSequence.enemy_idx2 - (int)BattleMonsterListSequence.enemy_idx1));
                string enemy = battleMonster[enemyIdx];
                // A "0" id marks an empty slot and is skipped, so waves with fewer than three
                // monsters add fewer ids.
                if (enemy == "0")
                    continue;

                addUniqueBattleEnemys(enemy);
            }
        }
    }

    //추가하려는 인덱스가 리스트 값에 없으면 리스트에 추가해줌
    public override void addUniqueBattleEnemys(string enemyIdx)
    {
        // Checks the list one item at a time and keeps the first-seen order, so a monster that
        // appears in several waves is listed once, at its first place.
        if (missionEnemys == null)
            missionEnemys = new List<string>();

        for (int i = 0; i < missionEnemys.Count; i++)
        {
            if (missionEnemys[i] == enemyIdx)
                return;
        }
        missionEnemys.Add(enemyIdx);
    }
    #endregion

    public override string getBackgroundName()
    {
        // These getters read the row stored by startMission, so they need a mission to have
        // started; int.Parse throws FormatException if the experience or ticket column is not a
        // whole number.
        return missionList[(int)DarkAreaListSequence.background];
    }

    public override int getRewardExp()
    {
        return int.Parse(missionList[(int)DarkAreaListSequence.rewardExp]);
    }

    public override string getRewardIdx()
    {
        return missionList[(int)DarkAreaListSequence.rewardIdx];
    }

    public override int getNeedBattleTicket()
    {
        return int.Parse(missionList[(int)DarkAreaListSequence.needBattleticket]);

    }
}
#endregion

#region // class ReadyDungeonWindow
/// <summary>
/// Shows the details of one Dark Area mission: title, description, ticket cost, remaining entries,
/// enemy and reward grids with detail popups, and the button that starts the mission.
/// </summary>
public class ReadyDungeonWindow : MonoBehaviour
{
    public BasePopup popupNode;
    public Text titleObj;
    public Text descObj;
    public Text needBattleTicketLabel;
    public Text remainCount;

    public GameObject enemyGrid;
    public GameObject rewardGrid;
    public GameObject monsterBtn_prefab;
    public GameObject rewardBtn_prefab;

    private int missionIdx;
    private int clearRewardIdx;
    private int needBattleticket;
    DarkAreaManager missionManager;

    public int ClearRewardIdx
    {
        get
        {
            return clearRewardIdx;
        }
    }

    public int NeedBattleTicket
    {
        get
        {
            return needBattleticket;
        }
    }

    /// <summary>
    /// Must run before the start and monster buttons are used, because it sets missionManager and
    /// missionIdx, which they read.
    /// </summary>
    public void initWindow(List<string> darkAreaList, int _index)
    {
        // The as cast gives null unless the current battle mode is a DarkAreaManager.
        missionManager = GlobalSingleton<BattleModeManager>.instance.currentBattleMode() as DarkAreaManager;
        missionIdx = _index;
        print("darkArea init: " + darkAreaList[0]);
        // The English text is set first and replaced only when the language is "Korean", so every
        // other language shows English.
        titleObj.text = darkAreaList[(int)(DarkAreaListSequence.title_en)];
        switch (CGame.Instance.sLanguage)
        {
            case "Korean":
                titleObj.text = darkAreaList[(int)(DarkAreaListSequence.title)];
                break;
        }
        descObj.text = darkAreaList[(int)(DarkAreaListSequence.desc_en)];
        switch (CGame.Instance.sLanguage)
        {
            case "Korean":
                descObj.text = darkAreaList[(int)(DarkAreaListSequence.desc)];
                break;
        }
        needBattleTicketLabel.text = darkAreaList[(int)(DarkAreaListSequence.needBattleticket)];
        // The ticket cost is parsed back from the label just set, so a non-numeric table value
        // throws FormatException here.
        needBattleticket = int.Parse(needBattleTicketLabel.text);
        clearRewardIdx = int.Parse(darkAreaList[(int)(DarkAreaListSequence.rewardIdx)]);

        int totalCount = (int)CGameTable.Instance.Get_system_value(1000);
        // Remaining entries are the system total minus the player's DarkAreaCount; with a total of
        // 5 and a count of 2 the label reads "3/5".
        int currentCount = totalCount - GlobalSingleton<GameData>.instance.PlayerData.DarkAreaCount;
        remainCount.text = "" + currentCount + "/" + totalCount;

        battleEnemyGridSetting();
        battleRewardGridSetting();
    }

    #region // 적 정보 출력.
    public void battleEnemyGridSetting()
    {
        print("battleEnemyGridSetting   mission: " + missionIdx);
        // Destroy takes effect only at the end of the frame, so DetachChildren removes the old
        // buttons at once and resizeEnemyGrid's childCount counts only the new ones.
        foreach (Transform child in enemyGrid.transform)
        {
            Destroy(child.gameObject);
        }
        enemyGrid.transform.DetachChildren();

        List<string> darkAreaEnemys = missionManager.enemyIdxList(missionIdx.ToString());
        foreach (string enemyIdx in darkAreaEnemys)
        {
            // Each button's listener gets its own copy of the id, so clicking it opens the popup
            // for that button's monster.
            string idx = enemyIdx;
            // Level, star and hero key come from the monster table, and the shown Hero is built
            // from the key so its icon can be shown.
            List<string> enemyTable = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.MonsterListSequence_dic, enemyIdx);
            int enemyLevel = int.Parse(enemyTable[(int)MonsterListSequence.level]);
            int enemyStar = int.Parse(enemyTable[(int)MonsterListSequence.star1]);
            string enemyHeroKey = enemyTable[(int)MonsterListSequence.hatIcon];

            Hero enemyHero = new Hero();
            enemyHero.initHero(enemyHeroKey, enemyStar, enemyLevel);
            HeroManagerHeroBtn heroTempBtn = Instantiate(monsterBtn_prefab).GetComponent<HeroManagerHeroBtn>();
            UnityHelper.setParent(heroTempBtn.transform, enemyGrid.transform, true);
            heroTempBtn.transform.localScale = new Vector3(1, 1, 1);
            heroTempBtn.printHeroImage(enemyHero.IconImage);
            heroTempBtn.printLevel(enemyLevel);
            heroTempBtn.printStar(enemyStar);
            heroTempBtn.GetComponent<Button>().onClick.AddListener(() => pressedMonsterBtn(idx));
        }
        resizeEnemyGrid();
    }


    /// <summary>
    /// Sets the grid width to fit its children in one row: n cells plus n - 1 gaps, so 3 cells of
    /// 100 with spacing 10 give 320; with no children the width becomes minus spacing.x.
    /// </summary>
    public void resizeEnemyGrid()
    {
        int childCount = enemyGrid.transform.childCount;
        Vector2 cellSize = enemyGrid.GetComponent<GridLayoutGroup>().cellSize;
        Vector2 spacing = enemyGrid.GetComponent<GridLayoutGroup>().spacing;
        Vector2 newSize = cellSize;
        newSize.x = cellSize.x * childCount + (spacing.x * (childCount - 1));
        enemyGrid.GetComponent<RectTransform>().sizeDelta = newSize;
    }
    #endregion

    #region // 보상 정보 출력.
    public void battleRewardGridSetting()
    {
        foreach (Transform child in rewardGrid.transform)
        {
            Destroy(child.gameObject);
        }
        rewardGrid.transform.DetachChildren();

        List<string> rewardList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.RewardListSequence_dic, clearRewardIdx.ToString());
        // The loop stops at the first item id "0", so entries after an empty one are not shown
        // even if they hold data.
        for (int i = 0; i < Constants.MaxRewardTurm; i++)
        {
            // Each reward entry takes a stride of item_idx2 - item_idx1 (3) columns, with the item
            // id at the start and the amount in the next column, so entry i reads its id at 1 + 3i
            // and its amount at 2 + 3i.
            int itemIdJumpValue = (int)RewardListSequence.item_idx2 - (int)RewardListSequence.item_idx1;
            string itemIdx = rewardList[(int)RewardListSequence.item_idx1 + (i * itemIdJumpValue)];
            string amount = rewardList[(int)RewardListSequence.item_idx1 + (i * itemIdJumpValue) + 1];
            if (itemIdx == "0")
                break;

            HeroManagerItemBtn reward = CGame.Instance.RewardButtonDisplay(int.Parse(itemIdx), int.Parse(amount), rewardBtn_prefab, rewardGrid);
            // itemIdx is declared inside the loop body, so each reward button's listener keeps its
            // own item id.
            reward.GetComponent<Button>().onClick.AddListener(() => pressedRewardBtn(itemIdx));
        }
        resizeRewardGrid();
    }

    public void resizeRewardGrid()
    {
        int childCount = rewardGrid.transform.childCount;
        Vector2 cellSize = rewardGrid.GetComponent<GridLayoutGroup>().cellSize;
        Vector2 spacing = rewardGrid.GetComponent<GridLayoutGroup>().spacing;
        Vector2 newSize = cellSize;
        newSize.x = cellSize.x * childCount + (spacing.x * (childCount - 1));
        rewardGrid.GetComponent<RectTransform>().sizeDelta = newSize;
    }

    /// <summary>
    /// Looks up the monster row for its level, stars and hero key, then the hero row for icon,
    /// name, description and attribute, and fills popup 1 with them.
    /// </summary>
    public void pressedMonsterBtn(string enemyIdx)
    {
        if (CGame.Instance.TimeDelay_is(0.3f))     //모바일버튼 연타 방지
            return;

        SoundManager.instance.PlaySound("eff_ui_botton_com");
        Debug.Log("pressed monster btn : " + enemyIdx);
        List<string> enemyTable = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.MonsterListSequence_dic, enemyIdx);

        string heroIdx = enemyTable[(int)MonsterListSequence.hatIcon];

        List<string> enemyHeroTable = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, heroIdx);
        string enemyIconImage = enemyHeroTable[(int)HeroInfoSequence.hatIcon];

        popupNode.showPopup(1);     //적 상세 팝업 연다.
        // getActivePopup is read right after showPopup(1), so it is expected to return the popup
        // just opened.
        WorldMapEnemyDetailPopup bossPopup = popupNode.getActivePopup().GetComponent<WorldMapEnemyDetailPopup>();
        ImageHelper.setIconImage(bossPopup.enemyImage, enemyIconImage);
        bossPopup.enemyNameLabel.text = enemyHeroTable[(int)HeroInfoSequence.name_en];
        switch (CGame.Instance.sLanguage)
        {
            case "Korean":
                bossPopup.enemyNameLabel.text = enemyHeroTable[(int)HeroInfoSequence.name];
                break;
        }
        bossPopup.enemyDescLabel.text = enemyHeroTable[(int)HeroInfoSequence.desc_en];
        switch (CGame.Instance.sLanguage)
        {
            case "Korean":
                bossPopup.enemyDescLabel.text = enemyHeroTable[(int)HeroInfoSequence.desc];
                break;
        }
        bossPopup.enemyJobLabel.text = GlobalSingleton<Common>.instance.attrTypeToString(int.Parse(enemyHeroTable[(int)HeroInfoSequence.attribute_type]));
        bossPopup.enemyLevelLabel.text = "Lv " + enemyTable[(int)MonsterListSequence.level];
        bossPopup.setStar(int.Parse(enemyTable[(int)MonsterListSequence.star1]));
    }

    /// <summary>
    /// Fills popup 2 with the icon, name, description and ability text for the item id bound to the
    /// button.
    /// </summary>
    public void pressedRewardBtn(string itemIdx)
    {
        if (CGame.Instance.TimeDelay_is(0.3f))     //모바일버튼 연타 방지
            return;

        SoundManager.instance.PlaySound("eff_ui_botton_com");
        Debug.Log("pressedRewardBtn : " + itemIdx);
        popupNode.showPopup(2);     //아이템 상세 팝업 연다.
        WorldMapItemDetailPopup itemPopup = popupNode.getActivePopup().GetComponent<WorldMapItemDetailPopup>();
        int currItemId = int.Parse(itemIdx);
        CGame.Instance.IconImage_set(itemPopup.itemImage, currItemId);
        itemPopup.itemNameLabel.text = CGame.Instance.Item_name_get(currItemId);
        itemPopup.itemDescLabel.text = CGame.Instance.Item_desc_get(currItemId);
        itemPopup.itemAbilityLabel.text = CGame.Instance.Item_ability_get(currItemId);
    }
    #endregion

    /// <summary>
    /// Refuses to start with an empty deck and shows a message instead; otherwise it brings up the
    /// loading screen and starts the mission, which loads the first battle through nextAction.
    /// </summary>
    public void pressedStarBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))     //모바일버튼 연타 방지
            return;

        if (GlobalSingleton<GameData>.instance.PlayerData.isEmptyDeck())
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2005), null);
            return;
        }

        //몬스터 셋팅 후 로딩 이동
        LoadingGirl.instance.gameObject.SetActive(true);
        // missionManager comes from initWindow, so the window must be initialized before this
        // button is pressed.
        missionManager.MissionIdx = missionIdx;
        missionManager.startMission(missionIdx);
        print(">>> DarkArea Mission Start : " + missionIdx);
        SoundManager.instance.PlaySound("eff_battle_readystart");
    }
}
#endregion
