/*
 * Runs the hero shop page: it reuses the saved list of candidate heroes or draws a new weighted
 * random one, drops heroes the player already owns, and shows the first remaining hero in detail.
 * initStoreHero hands the list to slotGrid through the nested SellListData, whose slots call
 * pressedSlot, which calls selectHero. selectHero caches the chosen index and star, and openHero
 * later spends soulstones on that hero. A new list is free once storeHeroResetTime has passed;
 * before that, a popup offers it for HeroRefresh_cash cash, charged in pressedRefreshConfirm.
 * Update redraws the countdown label every frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class StoreHeroPanel : MonoBehaviour
{
    public Store kStore;
    public Transform imageNode;
    public BaseProgress soulstoneProgress;
    public StarGrid starGrid;
    public Text heroName;
    public Text class_lable;
    public Image class_image;
    public Text attr_lable;
    public Image attr_image;
    public Text job_lable;
    public Image job_image;
    public HeroAttributeInfo attrInfo;
    public StoreHeroSkillSlotInfo skillInfo;
    public HeroViewInfo detailInfo;
    public SmartGrid slotGrid;
    public Text remainTime;
    public Button refreshBtn;
    public StorePopup popupWindow;

    /// <summary>
    /// Index of the hero shown in detail. selectHero compares against it to skip redundant reloads,
    /// and SellListData compares against it to highlight the matching slot.
    /// </summary>
    string selectedHeroIdx;
    /// <summary>
    /// Star grade of the selected hero, kept so openHero can price and create the hero without
    /// reading the table again.
    /// </summary>
    int selectedHeroStar;
    GameObject heroImg;
    SellListData sellListData;

    /// <summary>
    /// Cash price of a paid list refresh: shown in the refresh popup and subtracted in
    /// pressedRefreshConfirm.
    /// </summary>
    int HeroRefresh_cash = 50;

    public void initStoreHero(bool forcedRefresh)
    {
        List<string> list = GlobalSingleton<GameData>.instance.PlayerData.StoreHeroList_get();

        // A null saved list means none is stored yet, so one is built even without a forced
        // refresh.
        if (forcedRefresh || list == null)
        {
            list = StoreHeroList_build();

            //~ store candidate heroes.
            GlobalSingleton<GameData>.instance.PlayerData.StoreHeroList_set(list);
        }

        //~ Remove heroes that player already have
        list.RemoveAll(x => GlobalSingleton<GameData>.instance.PlayerData.isHaveHero(x));

        //~ update hero list
        sellListData = new SellListData() { panel = this, list = list };

        // Selects the first remaining hero. With an empty list, selectHero(string.Empty) only
        // destroys the current hero image and leaves the other labels as they were.
        if (sellListData.list.Count > 0)
        {
            selectHero(sellListData.list[0]);
        }
        else
        {
            selectHero(string.Empty);
        }

        // Data is set after selection so the slots draw with the current highlight.
        slotGrid.SetData(sellListData);
    }


    void Update()
    {
        // Checked every frame. Once the reset time has passed, the label shows table text 2094
        // alone; otherwise it shows text 2095 followed by the remaining time in parentheses.
        long resettime = GlobalSingleton<GameData>.instance.PlayerData.kPlayer.kPlayerInfo.storeHeroResetTime;

        if(TimeUtil.hasPassed(resettime))
        {
            UnityHelper.setActive(remainTime, true);
            remainTime.text = string.Format(CGameTable.Instance.Get_text(2094));
        }
        else
        {
            UnityHelper.setActive(remainTime, true);
            remainTime.text = string.Format(CGameTable.Instance.Get_text(2095) + " ({0})", TimeUtil.GetRemainTimeStringWithColon(resettime));
        }
    }

    /// <summary>
    /// Sorts every hero in the store table that the player does not own into five weight maps by
    /// star grade. Each row gives the hero index in column 1 and the weight in column 2, and the
    /// star comes from hero info column 5; any other star value leaves the hero out. A hero index
    /// listed twice in one grade makes Add throw ArgumentException.
    /// </summary>
    List<string> StoreHeroList_build()
    {
        Dictionary<string, int> star1List = new Dictionary<string, int>();
        Dictionary<string, int> star2List = new Dictionary<string, int>();
        Dictionary<string, int> star3List = new Dictionary<string, int>();
        Dictionary<string, int> star4List = new Dictionary<string, int>();
        Dictionary<string, int> star5List = new Dictionary<string, int>();


        CPlayer playerData = GlobalSingleton<GameData>.instance.PlayerData;
        Dictionary<string, List<string>> storeListData = GlobalSingleton<GameData>.instance.getDataDic(DicSequenceType.StoreHeroListSequence_dic);
        foreach (List<string> item in storeListData.Values)
        {
            string heroIdx = item[1];
            if (playerData.isHaveHero(heroIdx))
                continue;
            int rate = int.Parse(item[2]);

            List<string> heroInfo = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, heroIdx);
            string star = heroInfo[5];
            if (star == "1") star1List.Add(heroIdx, rate);
            else if (star == "2") star2List.Add(heroIdx, rate);
            else if (star == "3") star3List.Add(heroIdx, rate);
            else if (star == "4") star4List.Add(heroIdx, rate);
            else if (star == "5") star5List.Add(heroIdx, rate);
        }

        List<string> list = new List<string>();

        //~ 마구잡이로 10개 생성
        doBuildList(star1List, list, 2);
        doBuildList(star2List, list, 3);
        doBuildList(star3List, list, 3);
        doBuildList(star4List, list, 1);
        doBuildList(star5List, list, 1);
        if (list.Count < 10) doBuildList(star4List, list, 10 - list.Count);
        if (list.Count < 10) doBuildList(star5List, list, 10 - list.Count);
        if (list.Count < 10) doBuildList(star3List, list, 10 - list.Count);
        if (list.Count < 10) doBuildList(star2List, list, 10 - list.Count);
        if (list.Count < 10) doBuildList(star1List, list, 10 - list.Count);

        // Orders the list by star grade as a string, which for single digits "1" to "5" gives
        // ascending grade. List.Sort is not stable, so heroes of the same grade may be reordered.
        list.Sort((l, r) =>
        {
            List<string> leftHeroInfo = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, l);
            List<string> rightHeroInfo = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, r);
            string lStar = leftHeroInfo[5];
            string rStar = rightHeroInfo[5];
            return lStar.CompareTo(rStar);
        }
        );

        return list;

    }

    /// <summary>
    /// Draws count heroes by weight without replacement. Each draw sums the weights, picks a number
    /// in [0, total) (Random.Range excludes the int maximum) and walks the entries, subtracting
    /// weights until the number falls under one. Example: weights A=10 and B=30 give total 40; a
    /// roll of 25 is not under 10, drops to 15, is under 30, and picks B. The picked weight is set
    /// to 0, and because the maps are shared across calls, that hero stays out of later passes of
    /// the same build.
    /// </summary>
    void doBuildList(Dictionary<string, int> storeList, List<string> list, int count)
    {
        for (int i = 0; i < count; i++)
        {
            int total = 0;
            foreach (KeyValuePair<string, int> pair in storeList)
            {
                int val = pair.Value;
                total += val;
            }
            // A total of 0 means the pool is empty or every hero in it has been drawn, so the
            // remaining draws are skipped.
            if (total == 0) break; // exit;

            int kRandom = UnityEngine.Random.Range(0, total);
            foreach (KeyValuePair<string, int> pair in storeList)
            {
                string key = pair.Key;
                int val = pair.Value;

                if (kRandom < val)
                {
                    list.Add(key);
                    // The break right after changing the dictionary keeps the foreach from
                    // stepping on over the modified collection.
                    storeList.Set(key, 0);
                    break;
                }

                kRandom -= val;
            }
        }
    }


    public void selectHero(string heroIdx)
    {
        // Reselecting the current hero returns before the image is destroyed, so the display is
        // not rebuilt.
        if (selectedHeroIdx == heroIdx)
        {
            return;
        }

        if (heroImg)
        {
            GameObject.Destroy(heroImg.gameObject);
        }

        // The old image is already gone by this point, so an empty index clears the picture but
        // leaves the rest of the detail view unchanged.
        if (string.IsNullOrEmpty(heroIdx))
        {
            return;
        }

        //~ SF_HeroInfo 검색 
        List<string> heroInfoString = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, heroIdx);

        int star = int.Parse(heroInfoString[5]);

        Hero hero = new Hero();
        // Builds a display-only Hero from the table star; it is not added to the player.
        hero.initHero(heroIdx, star, 1);

        selectedHeroIdx = heroIdx;
        selectedHeroStar = star;
        heroImg = GameObject.Instantiate(ResourceManager.loadHero(hero.FullImage)) as GameObject;
        UnityHelper.setParent(heroImg.transform, imageNode, true);
        heroImg.transform.localPosition = Vector3.zero;
        heroImg.transform.localScale = Vector3.one;

        int playerSoulstone = GlobalSingleton<GameData>.instance.PlayerData.Soulstone;
        int reqSoulstone = GlobalSingleton<GameData>.instance.needSoulStoneForOpen(hero.Star);
        // The fill is the owned/required ratio clamped to [0, 1]. For example, 30 owned of 50
        // required gives 0.6 and the label "30/50", while 80 of 50 fills the bar at 1 and reads
        // "80/50".
        soulstoneProgress.setProgressPercent(Mathf.Clamp01((float)(playerSoulstone) / (float)reqSoulstone));
        soulstoneProgress.setProgressLabel(string.Format("{0}/{1}", playerSoulstone, reqSoulstone));

        heroName.text = hero.HeroName;
        starGrid.Set(hero.Star);
        CGame.Instance.GameObject_set_image(this.attr_image.gameObject, GlobalSingleton<Common>.instance.attrTypeToImageName(hero.Attr));
        attr_lable.text = GlobalSingleton<Common>.instance.attrTypeToString(hero.Attr);
        CGame.Instance.GameObject_set_image(this.job_image.gameObject, GlobalSingleton<Common>.instance.jobTypeToImageName(hero.JobType));
        job_lable.text = GlobalSingleton<Common>.instance.jobTypeToString(hero.JobType);

        skillInfo.initHeroSkillSlotInfo(hero);
        attrInfo.initHeroAttributeInfo(hero);
        detailInfo.resetViewInfo(false, heroIdx);
        // Redraws the slots so the highlight follows the new selectedHeroIdx.
        slotGrid.Refresh(true);
    }

    /// <summary>
    /// Assigned as every slot's callback in SellListData.Set.
    /// </summary>
    void pressedSlot(string heroIdx)
    {
        print("pressedSlot " + heroIdx);
        selectHero(heroIdx);
    }

    public void openHero()
    {
        Debug.Log("pressed open button...");

        // Nothing happens when the selected hero is already owned or the shop list is empty.
        if (GlobalSingleton<GameData>.instance.PlayerData.isHaveHero(selectedHeroIdx))
            return;

        if (sellListData.list.Count <= 0)
            return;

        int playerSoulstone = GlobalSingleton<GameData>.instance.PlayerData.Soulstone;
        int reqSoulStone = GlobalSingleton<GameData>.instance.needSoulStoneForOpen(this.selectedHeroStar);

        // All state changes wait for the open effect's callback: adding the hero, taking the
        // soulstones, recording the achievement, then a forced rebuild that draws a fresh list.
        // The callback reads selectedHeroIdx and selectedHeroStar when it runs. It builds the hero
        // before initStoreHero changes the selection.
        if (playerSoulstone >= reqSoulStone)
        {
            UnityHelper.setActive(TopBar.instance, false);

            HeroOpenEffect.Show(selectedHeroIdx, () => {

                Hero heroInstance = new Hero();
                heroInstance.initHero(selectedHeroIdx, selectedHeroStar, 1);
                GlobalSingleton<GameData>.instance.PlayerData.HeroAddToServer(heroInstance); //~ 여기서는 무조건 추가해준다.
                GlobalSingleton<GameData>.instance.PlayerData.subSoulStone(reqSoulStone, true); //~ 소울스톤 소모

                GlobalSingleton<GameData>.instance.PlayerData.Achieve_add_hero_open(int.Parse(heroInstance.HeroIdx)); //~ 영웅 소환 미션 완료

                this.initStoreHero(true);

                UnityHelper.setActive(TopBar.instance, true);
                TopBar.instance.updateTopBar();

                //~ 퀘스트 체크후에 씬 전환.
                if (CQuest.Instance.QuestCheck(1001))
                {
                    CGame.Instance.Quest_ok(string.Empty, rtn =>
                    {
                        if (rtn == "0")
                            LoadingGirl.instance.changeScene("scLobby");
                    });
                }
            });
        }
        else
        {
            Debug.Log("The lack of cash.");
            // Shortage path: popup 2 shows texts 2017 and 2018, and the item type set to SoulStone
            // tells the failure popup which currency ran short.
            popupWindow.showPopup(2);
            StoreFailedPopup failedPopup = popupWindow.getActivePopup().GetComponent<StoreFailedPopup>();
            failedPopup.descLabel.text = CGameTable.Instance.Get_text(2017) + " " + CGameTable.Instance.Get_text(2018);
            failedPopup.itemType = StoreItemTypeSequence.SoulStone;
            return;
        }

        // Reached only on the success path, and plays at once rather than after the effect
        // finishes.
        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }


    public void pressedRefresh()
    {
        // Ignores presses arriving within the 0.3 second delay of CGame.TimeDelay_is.
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;

        List<string> list = GlobalSingleton<GameData>.instance.PlayerData.StoreHeroList_get();
        if (list == null)
            return;

        long resettime = GlobalSingleton<GameData>.instance.PlayerData.kPlayer.kPlayerInfo.storeHeroResetTime;

        // A due reset refreshes for free. The next reset is set to now plus system value 1030 in
        // seconds, saved to the server, and the list is rebuilt before the store alerts are
        // rechecked. Otherwise the paid refresh popup opens with its price.
        if (TimeUtil.hasPassed(resettime))
        {
            int resetSeconds = (int)(CGameTable.Instance.Get_system_value(1030));
            GlobalSingleton<GameData>.instance.PlayerData.kPlayer.kPlayerInfo.storeHeroResetTime = TimeUtil.GetCurrentTick() + TimeUtil.SecondsToTicks(resetSeconds);
            MyServer.Instance.Rq_PlayerInfo_set_resettime(GlobalSingleton<GameData>.instance.PlayerData.kPlayer.kPlayerInfo);
            initStoreHero(true);
            this.kStore.Alert_check();
            return;
        }

        popupWindow.showPopup(3);

        StoreRefreshHeroListPopup refreshPopup = popupWindow.getActivePopup().GetComponent<StoreRefreshHeroListPopup>();
        refreshPopup.cashCount.text = HeroRefresh_cash.ToString();
    }

    public void pressedRefreshCancel()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;

        popupWindow.closePopup();
    }

    public void pressedRefreshConfirm()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;

        // Closes the confirm popup first so a failure popup can take its place.
        popupWindow.closePopup();

        // The check uses strict greater-than, so a player holding exactly the price can refresh.
        if (HeroRefresh_cash > GlobalSingleton<GameData>.instance.PlayerData.Cash)
        {
            Debug.Log("The lack of cash.");
            popupWindow.showPopup(2);
            StoreFailedPopup failedPopup = popupWindow.getActivePopup().GetComponent<StoreFailedPopup>();
            failedPopup.descLabel.text = CGameTable.Instance.Get_text(2040) + CGameTable.Instance.Get_text(2018);
            failedPopup.itemType = StoreItemTypeSequence.Cash;
            return;
        }

        // Unlike the free path, a paid refresh leaves storeHeroResetTime unchanged.
        GlobalSingleton<GameData>.instance.PlayerData.subCash(HeroRefresh_cash, true);
        initStoreHero(true);
        MyServer.Instance.Rq_MasterRequest("log", "hero:change:0:0", null);

        TopBar.instance.updateTopBar();
    }

    /// <summary>
    /// Adapter that lets slotGrid read the hero list: count is the list size, and Set fills the
    /// slot at a given position.
    /// </summary>
    class SellListData : SmartGrid.IDataProvider
    {
        public StoreHeroPanel panel;
        public List<string> list;

        int SmartGrid.IDataProvider.count { get { return list.Count; } }

        void SmartGrid.IDataProvider.Set(int idx, GameObject obj)
        {
            var storeSlot = obj.GetComponent<StoreHeroSlot>();
            var heroIdx = list[idx];
            obj.name = "heroslot_" + idx;
            // The slot is highlighted when it holds the panel's current selection. The callback is
            // assigned on every Set, so a slot always reports clicks back to this panel.
            storeSlot.Set(heroIdx, panel.selectedHeroIdx == heroIdx);
            storeSlot.callback = panel.pressedSlot;
        }
    }
}
