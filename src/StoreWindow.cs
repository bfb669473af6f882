/*
 * Runs the in-game store window. initStoreWindow sorts the store table's entries into per-type key
 * lists (rebuilt by resetLists), points the two IAP components back at this window, and selects a
 * tab through toggleBtnIsOn. That tab either shows the hero panel or fills the grid with one slot
 * per key in pressedTabBtn. Pay buttons lead to pressedPayBtn, which charges free, coin or cash
 * prices locally and then asks the server through StoreReward. Callback_Rq_ShopBuy parses the
 * rewards, acknowledges them and opens the reward window. currentStoreSlot, set on each accepted
 * pay press, is what completion and reward handling read afterwards.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class StoreWindow : MonoBehaviour
{
    //prop
    public Store kStore;
    public GameObject storeItemSlot_prefab;
    public TopBar topbar;
    public GridLayoutGroup selectGrid;
    public GameObject itemListPanelObj;
    public GameObject contentNodeObj;
    public StorePopup popupWindow;
	public StoreHeroPanel heroPanel;

    //StoreItemType
    Dictionary<int, List<string>> storeItemDic;
    List<string> coinList;
    List<string> cashList;
    List<string> soulStoneList;
    List<string> equipmentList;
    List<string> enchantStoneList;
    List<string> luckyStoneList;
    List<string> portionList;
    List<string> skillpointList;

    /// <summary>
    /// The tab last passed to pressedTabBtn.
    /// </summary>
    int selectType;
    public int SelectType
    {
        get { return selectType;}
    }
    /// <summary>
    /// The slot whose pay button was last accepted. storePurchaseComplete and Callback_Rq_ShopBuy
    /// read it, so a pay press has to come before either of them.
    /// </summary>
    StoreItemSlot currentStoreSlot;

    public StoreIAPManager iapManager;
    public IapSample iapManager2;

    public Text m_btn_text_hero;
    public Text m_btn_text_soulstone;
    public Text m_btn_text_skillbook;
    public Text m_btn_text_equip;
    public Text m_btn_text_item;
    public Text m_btn_text_coin;
    public Text m_btn_text_dia;
    public Text m_btn_text_hp;
    public Text m_btn_text_attack;
    public Text m_btn_text_heroopen;
    public Text m_btn_text_herochange;

    public void initStoreWindow(StoreItemTypeSequence tabType)
    {
        //init
        popupWindow.closePopup();
        // resetLists runs first because the loop below adds keys into the lists it creates, and a
        // second call must not keep the previous keys.
        resetLists();

        Dictionary<string, List<string>> storeListDic = GlobalSingleton<GameData>.instance.getDataDic(DicSequenceType.StoreListSequence_dic);
        // i is each entry's 1-based position in the enumeration of storeListDic, and it becomes
        // the slot's key. For example, if the third entry has type Coin, "3" goes into coinList.
        // Entries of any type not listed below are skipped but still advance i, so later keys keep
        // their positions.
        int i = 1;
        foreach (List<string> list in storeListDic.Values)
        {
            int stroeItemType = int.Parse(list[(int)StoreListSequence.type]);

            if (stroeItemType == (int)StoreItemTypeSequence.Coin)
            {
                coinList.Add((i).ToString());
            }
            else if (stroeItemType == (int)StoreItemTypeSequence.Cash)
            {
                cashList.Add((i).ToString());
            }
            else if (stroeItemType == (int)StoreItemTypeSequence.SoulStone)
            {
                soulStoneList.Add((i).ToString());
            }
            else if (stroeItemType == (int)StoreItemTypeSequence.SkillPoint)
            {
                skillpointList.Add((i).ToString());
            }
            else if (stroeItemType == (int)StoreItemTypeSequence.Equipment)
            {
                equipmentList.Add((i).ToString());
            }
            else if (stroeItemType == (int)StoreItemTypeSequence.EnchantStone)
            {
                enchantStoneList.Add((i).ToString());
            }
            else if (stroeItemType == (int)StoreItemTypeSequence.LuckyStone)
            {
                luckyStoneList.Add((i).ToString());
            }
            else if (stroeItemType == (int)StoreItemTypeSequence.Portion)
            {
                portionList.Add((i).ToString());
            }
            i++;
        }

        // Called after the lists are filled, because it ends in pressedTabBtn, which reads them.
        toggleBtnIsOn(tabType);

		this.kStore.Alert_check ();

		this.m_btn_text_hero.text = CGameTable.Instance.Get_text(1076);
		this.m_btn_text_soulstone.text = CGameTable.Instance.Get_text(1077);
		this.m_btn_text_skillbook.text = CGameTable.Instance.Get_text(1078);
		this.m_btn_text_equip.text = CGameTable.Instance.Get_text(1079);
		this.m_btn_text_item.text = CGameTable.Instance.Get_text(1008);
		this.m_btn_text_coin.text = CGameTable.Instance.Get_text(1081);
		this.m_btn_text_dia.text = CGameTable.Instance.Get_text(1082);
		this.m_btn_text_hp.text = CGameTable.Instance.Get_text(1083);
		this.m_btn_text_attack.text = CGameTable.Instance.Get_text(1084);
		this.m_btn_text_heroopen.text = CGameTable.Instance.Get_text(1086);
		this.m_btn_text_herochange.text = CGameTable.Instance.Get_text(1087);

        // Both IAP components are found by object name on every init, given this window as their
        // target and have kPStore cleared. If an object with that name is missing, Find returns
        // null and the GetComponent call throws.
        iapManager = GameObject.Find("StoreIapManager").GetComponent<StoreIAPManager>();
        iapManager.kStoreWindow = this;
        iapManager.kPStore = null;
        iapManager2 = GameObject.Find("IapSample").GetComponent<IapSample>();
        iapManager2.kStoreWindow = this;
        iapManager2.kPStore = null;
    }
    public void resetItemGrid()
    {
        // Unity's Destroy takes effect at the end of the frame, so the old slots still count as
        // children until then.
        foreach (Transform child in contentNodeObj.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
    }
    public void resetGridSize(int count)
    {
        // Sizes the content for a single row. For example, cell width 200, spacing 10 and count 4
        // give 200*4 + 10*3 = 830 wide and one cell high.
        Vector2 cellSize = contentNodeObj.GetComponent<GridLayoutGroup>().cellSize;
        Vector2 spacing = contentNodeObj.GetComponent<GridLayoutGroup>().spacing;
        int child = contentNodeObj.transform.childCount;
        float width = cellSize.x * count + spacing.x * (count - 1);
        float height = cellSize.y;

        contentNodeObj.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
    }
    /// <summary>
    /// iTab must be Hero or a key added in resetLists; any other value throws
    /// KeyNotFoundException.
    /// </summary>
    public void pressedTabBtn(int iTab)
    {
        resetItemGrid();

        selectType = iTab;

		if (selectType == (int)StoreItemTypeSequence.Hero) {
			UnityHelper.setActive (heroPanel, true);
			contentNodeObj.SetActive (false);
			heroPanel.initStoreHero (false);
		} else {
			UnityHelper.setActive (heroPanel, false);
			contentNodeObj.SetActive (true);

			int i = 0;
			// Lookup by tab value; the lists are the ones filled by initStoreWindow.
			List<string> storeList = storeItemDic [iTab];
			foreach (string key in storeList) {
				GameObject storeItemSlotObj = Instantiate (storeItemSlot_prefab);
				StoreItemSlot itemSlot = storeItemSlotObj.GetComponent<StoreItemSlot> ();
				// Slots are named in list order, starting at storeItemSlot_0.
				storeItemSlotObj.name = "storeItemSlot_" + (i++);
				itemSlot.initStoreItemSlot (key);
                UnityHelper.setParent(itemSlot.transform, contentNodeObj.transform, true);
				// Scale is reset after reparenting so the slot shows at its own size inside the
				// grid.
				itemSlot.transform.localScale = new Vector3(1,1,1);
				// itemSlot is declared inside the loop body, so each delegate captures its own
				// slot and each pay button passes its own object.
				itemSlot.payBtn.onClick.AddListener (delegate() {
					pressedPayBtn (itemSlot.gameObject);
				});
			}
			resetGridSize (storeList.Count);
		}
    }
    public void pressedPayBtn(GameObject storeItemSlotObj)
    {
		if (CGame.Instance.TimeDelay_is (0.3f))
			return;

        Debug.Log("pressed pay btn..");

        // Overwritten on every accepted press, including store-priced items that only show a
        // message.
        currentStoreSlot = storeItemSlotObj.GetComponent<StoreItemSlot>();

        //free charge
        if(currentStoreSlot.StorePayType == (int)StorePayTypeSequence.Free)
        {
            // The reset time is stored per item type, so all free items of one type share one
            // timer.
            long resetTick = GlobalSingleton<GameData>.instance.PlayerData.getStoreResetTime((StoreItemTypeSequence)(currentStoreSlot.StoreItemType));

            if (TimeUtil.hasPassed(resetTick) == true)
            {
                // The next free claim opens FreeResetTime seconds from now. For example, 3600 sets
                // the timer one hour ahead, converted to ticks.
                long setBeginTick = TimeUtil.GetCurrentTick() + TimeUtil.SecondsToTicks(currentStoreSlot.FreeResetTime);
                GlobalSingleton<GameData>.instance.PlayerData.setStoreResetTime((StoreItemTypeSequence)(currentStoreSlot.StoreItemType), setBeginTick);

                GlobalSingleton<GameData>.instance.PlayerData.subCoin(0);
                StoreReward(currentStoreSlot, "0");
                topbar.updateTopBar();
                kStore.Alert_check();
            }
            else
            {
                Toast.Show(CGameTable.Instance.Get_text(2096), null);
            }
        }
        
        //coin chage
        if(currentStoreSlot.StorePayType == (int)StorePayTypeSequence.Coin)
        {
            // The price is read from the slot's displayed label. A label that is not a whole
            // number makes int.Parse throw.
            int rdCoin = int.Parse(currentStoreSlot.payLabel.text);
            // The local balance is checked and deducted before the server request in StoreReward
            // is sent.
            if (GlobalSingleton<GameData>.instance.PlayerData.Coin >= rdCoin)
            {
                GlobalSingleton<GameData>.instance.PlayerData.subCoin(rdCoin);
                StoreReward(currentStoreSlot, "0");
                topbar.updateTopBar();
            }
            else
            {
                Debug.Log("The lack of coins.");
				CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2021), null);
            }
        }

        //cash charge
        if(currentStoreSlot.StorePayType == (int)StorePayTypeSequence.Cash)
        {
            int rdCash = int.Parse(currentStoreSlot.payLabel.text);
            if (GlobalSingleton<GameData>.instance.PlayerData.Cash >= rdCash)
            {
                Debug.Log("cash is enough.");
                GlobalSingleton<GameData>.instance.PlayerData.subCash(rdCash);
                StoreReward(currentStoreSlot, "0");
                topbar.updateTopBar();
            }
            else
            {
                Debug.Log("The lack of cash.");
				CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2040), null);
            }
        }

        //money charge
        if(currentStoreSlot.StorePayType == (int)StorePayTypeSequence.Store)
        {
			CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2041), null);
        }
    }
    /// <summary>
    /// Runs after an external payment. The first-purchase flag flips to T only while it is still F
    /// and the slot's bonus is above 1.0: a bonus of 2.0 sets it, while 1.0 leaves it unchanged.
    /// The server reward request then carries the payment's transaction id.
    /// </summary>
    public void storePurchaseComplete(string storeID, string _tid)
    {
        Debug.Log("============store payment complete : " + storeID);
        if (GlobalSingleton<GameData>.instance.PlayerData.StoreCashPurchased == (int)SBool.F)
        {
            if (currentStoreSlot.FirstPurchaseBonus > 1.0f)
            {
                GlobalSingleton<GameData>.instance.PlayerData.StoreCashPurchased = (int)SBool.T;
            }
        }

        StoreReward(currentStoreSlot,_tid);
        topbar.updateTopBar();
    }
    public void storePurchaseError(string _error)
    {
		CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2032) + ": " + _error, null);
    }
    /// <summary>
    /// _tid is "0" for free, coin and cash payments and the store transaction id for external
    /// purchases. StoreItemIdx must parse as an int.
    /// </summary>
    public void StoreReward(StoreItemSlot storeSlot, string _tid)
    {
		print ("StoreReward :        StoreItemIdx : " + storeSlot.StoreItemIdx);
		MyServer.Instance.Rq_ShopBuy(int.Parse(storeSlot.StoreItemIdx), _tid, Callback_Rq_ShopBuy);
    }
	private void Callback_Rq_ShopBuy(Hashtable _data)
	{
		// Any result other than "ok" leaves the window unchanged.
		string _code = (string)_data [(byte)ActorAttribute.RETURN];
		print ("Callback_Rq_ShopBuy : " + _code);

		if (_code == "ok") {
			int cnt = 0;
			List<int> resultIndex = new List<int> ();
			string itemstr = (string)_data [(byte)PacketParameterCode.PARAMETER_1];
			// "\t"[0] is the tab character, so the reward string splits on tabs.
			string[] arr = itemstr.Split ("\t" [0]);
			int i = 0;

			// The first field is the number of rewards and each following field is one reward. For
			// example, "2\tA\tB" gives nSize 2 and parses A and B with RewardInfo.SetString.
			int nSize = Convert.ToInt32 (arr[i++]);
			for (int j = 0; j < nSize; j++) {
				RewardInfo get = new RewardInfo ();
				get.SetString (arr [i++]);
				resultIndex.Add (get.index);
				// Every reward index is collected, but cnt ends up holding only the last reward's
				// count.
				cnt = get.count;
			}
			string serverTime = (string)_data [(byte)PacketParameterCode.PARAMETER_2];
			// Acknowledges the purchase to the server with the PARAMETER_2 value plus "_complete",
			// without a callback.
			MyServer.Instance.Rq_MasterRequest ("store_r", serverTime + "_complete", null);
			// Errors from the reward window are logged and swallowed, so the top bar below is
			// still updated.
			try {
				RewardWindow.show ().addShop ((StoreItemTypeSequence)currentStoreSlot.StoreItemType, cnt, resultIndex)
				.Begin (() => {
					// After the reward window starts, an equipment purchase that passes the
					// SHOP_BUY daily quest check reports the quest. A returned "0" loads the lobby
					// scene.
					if (currentStoreSlot.StoreItemType == (int)StoreItemTypeSequence.Equipment && CQuest.Instance.QuestCheck ((int)DailyOnePlay.SHOP_BUY)) {
						CGame.Instance.Quest_ok (string.Empty, (string rtn) => { if(rtn == "0") LoadingGirl.instance.changeScene("scLobby"); });
					}
				});
			} catch (Exception e) {
				Debug.LogError (e.Message);
				Debug.LogError (e.StackTrace);
			}
			topbar.updateTopBar ();
		}
	}
    /// <summary>
    /// Every child of selectGrid must carry a StoreTab; otherwise t is null and the comparison
    /// throws. The matching tab's Toggle is switched on, and pressedTabBtn runs whether or not a
    /// tab matched.
    /// </summary>
    public void toggleBtnIsOn(StoreItemTypeSequence itemType)
    {
        for (int i = 0; i < selectGrid.transform.childCount; i++)
        {
            StoreTab t = selectGrid.transform.GetChild(i).GetComponent<StoreTab>();
            if (t.itemType == itemType)
            {
                Toggle toggle = t.GetComponent<Toggle>();
                toggle.isOn = true;
            }
        }

        pressedTabBtn((int)itemType);
    }
    public void resetLists()
    {
        // The same list objects are kept across calls and only cleared. The dictionary is cleared
        // before re-adding because Dictionary.Add throws on a key that already exists.
        if (storeItemDic == null)
        {
            storeItemDic = new Dictionary<int, List<string>>();
        }
        else
        {
            storeItemDic.Clear();
        }

        if (coinList == null)
        {
            coinList = new List<string>();
        }
        else
        {
            coinList.Clear();
        }
        if (cashList == null)
        {
            cashList = new List<string>();
        }
        else
        {
            cashList.Clear();
        }

        if (soulStoneList == null)
        {
            soulStoneList = new List<string>();
        }
        else
        {
            soulStoneList.Clear();
        }
        if (skillpointList == null)
        {
            skillpointList = new List<string>();
        }
        else
        {
            skillpointList.Clear();
        }
        if (equipmentList == null)
        {
            equipmentList = new List<string>();
        }
        else
        {
            equipmentList.Clear();
        }
        if (enchantStoneList == null)
        {
            enchantStoneList = new List<string>();
        }
        else
        {
            enchantStoneList.Clear();
        }
        if (luckyStoneList == null)
        {
            luckyStoneList = new List<string>();
        }
        else
        {
            luckyStoneList.Clear();
        }
        if (portionList == null)
        {
            portionList = new List<string>();
        }
        else
        {
            portionList.Clear();
        }

        storeItemDic.Add((int)StoreItemTypeSequence.Coin, coinList);
        storeItemDic.Add((int)StoreItemTypeSequence.Cash, cashList);
        storeItemDic.Add((int)StoreItemTypeSequence.SoulStone, soulStoneList);
        storeItemDic.Add((int)StoreItemTypeSequence.SkillPoint, skillpointList);
        storeItemDic.Add((int)StoreItemTypeSequence.Equipment, equipmentList);
        storeItemDic.Add((int)StoreItemTypeSequence.EnchantStone, enchantStoneList);
        storeItemDic.Add((int)StoreItemTypeSequence.LuckyStone, luckyStoneList);
        storeItemDic.Add((int)StoreItemTypeSequence.Portion, portionList);
    }
}
