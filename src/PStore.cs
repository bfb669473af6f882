/*
 * Runs the package store window. Setup points both IAP managers at this window through kPStore. A
 * purchase flows like this: onClick_buy_button asks the game server whether the selected package
 * can be bought, Callback_Rq_PShopBuy_Can starts the Google or onestore payment,
 * storePurchaseComplete maps the returned product id back to a table index, and StoreReward sends
 * that index with the transaction id so that Callback_Rq_PShopBuy can parse and show the rewards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PStore : MonoBehaviour
{
    public Button close_button;
    public PStoreScrollList kPStoreScrollList;
    public Image tip_image;
    public Text pay_value;
    public Button buy_button;
    public Toggle toggle_button;
    public StoreIAPManager iapManager;
    public IapSample iapManager2;
    /// <summary>
    /// Table index of the package being bought. It is set from the selection when Buy is pressed
    /// and read again in the permission callback.
    /// </summary>
    int store_index=0;
    // Start is called before the first frame update
    void Start()
    {
        // EventCallback is the list's selection callback; Setup also calls it directly for the
        // initial package.
        kPStoreScrollList.Setup(EventCallback, string.Empty);

        close_button.onClick.AddListener(onClick_close_button);
        buy_button.onClick.AddListener(onClick_buy_button);
        toggle_button.onValueChanged.AddListener((on) => { onClick_toggle_button(on); });
    }

    public void Setup(int _index)
    {
        // Both managers are found by GameObject name, so objects named StoreIapManager and
        // IapSample must exist. Clearing kStoreWindow and setting kPStore points them at this
        // window.
        iapManager = GameObject.Find("StoreIapManager").GetComponent<StoreIAPManager>();
        iapManager.kStoreWindow = null;
        iapManager.kPStore = this;
        iapManager2 = GameObject.Find("IapSample").GetComponent<IapSample>();
        iapManager2.kStoreWindow = null;
        iapManager2.kPStore = this;

        tip_image.gameObject.SetActive(true);

        // Selects and displays the given package; EventCallback returns early if that index is
        // already selected.
        EventCallback(_index, string.Empty);

    }

    public void onClick_close_button()
    {
        print("onClick_close_button");

        // Needs an object named topBar with a TopBar component; it is refreshed before the window
        // is destroyed.
        TopBar topBar = GameObject.Find("topBar").GetComponent<TopBar>();
        topBar.updateTopBar();

        Destroy(gameObject);

    }
    public void onClick_toggle_button(bool isToggle)
    {
        if (isToggle)
        {
            
        }
        else
        {
            
        }
    }
    public void onClick_buy_button()
    {
        // The selected uid is a long and is narrowed to the int table index.
        store_index = (int)kPStoreScrollList.selected;
        print("패키지 구매    " + store_index);

        // On this database server, buying is refused with a message and no request is sent.
        if (MyServer.Instance.DatabaseServer == "HRGB001")
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2041), null);
            return;
        }


        // The wait window opens and Buy is hidden; Reshow brings the button back after two seconds
        // through Invoke, independent of the server's answer.
        CGame.Instance.Window_wait(1);
        UnityHelper.setActive(buy_button, false);
        Invoke("Reshow", 2);
        // 서버에 구매 가능 문의
        MyServer.Instance.Rq_PShopBuy(store_index, "99999", Callback_Rq_PShopBuy_Can);
        
    }

    void Callback_Rq_PShopBuy_Can(Hashtable _data)
    {
        // Any result other than ok shows a failure message and starts no payment.
        string _result = (string)_data[(int)PROTOCOL.INDEX];
        print("Callback_Rq_PShopBuy_Can : " + _result);
        if (_result == "ok")
        {
            TableInfo_pstore _Item = CGameTable.Instance.Get_TableInfo_pstore(store_index);
            string _store_id = string.Empty;
            // sMarket picks which table id is used. For any other market the id stays empty and
            // neither payment call below runs.
            if(CGame.Instance.sMarket == "google") { _store_id = _Item.googleStoreID; } // google, onestore
            else if(CGame.Instance.sMarket == "onestore") { _store_id = _Item.oneStoreID; }// google, onestore
            // A fresh id from GetGuid is logged to the server before payment and passed to the
            // onestore payment; the Google path does not receive it.
            string sTXID = CGameDef.GetGuid(16);
            // 결제 로그
            MyServer.Instance.Rq_MasterRequest("store_r", sTXID.ToString(), null);
            if (CGame.Instance.sMarket == "google")
            {
                iapManager.buyProductID(_store_id, string.Empty);
            }
            else if (CGame.Instance.sMarket == "onestore")
            {
                iapManager2.RequestPaymenet(_store_id, sTXID);
            }

        }
        else { CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2128), null); }
    }
    void Reshow()
    {
        UnityHelper.setActive(buy_button, true);
    }

    /// <summary>
    /// Maps a store product id back to its package table index. An unknown id leaves the index at
    /// 0, and StoreReward is still called with 0.
    /// </summary>
    public void storePurchaseComplete(string _productId, string _tid)
    {
        Debug.Log("============ storePurchaseComplete : " + _productId);

        // google, onestore
        int store_index = 0;
        if(_productId == "0910116086") { store_index = 104; } // 광고제거1주
        else if (_productId == "0910116085") { store_index = 103; } // 광고제거1일
        else if (_productId == "0910116084") { store_index = 102; } // 코인30만+200스타캔디
        else if (_productId == "0910116083") { store_index = 101; } // 코인10만+100스타캔디
        else if (_productId == "0910116082") { store_index = 100; } // 코인3만+50스타캔디

        else if (_productId == "0910128179") { store_index = 106; } // 적자생존패키지
        else if (_productId == "0910128178") { store_index = 105; } // 합격선 도전패키지

        else if (_productId == "0910129536") { store_index = 108; } // 97RBI의 신화

        else if (_productId == "0910129537") { store_index = 107; } // 에이스의자격


        // 6.0.5
        else if (_productId == "0910131628") { store_index = 109; } // 경사 합격 패키지
        else if (_productId == "0910131629") { store_index = 110; } // 암기왕 특전 패키지
        else if (_productId == "0910131630") { store_index = 111; } // 라이징 스톤 패키지
        else if (_productId == "0910131631") { store_index = 112; } // 슈퍼 빅데이터 패키지
        else if (_productId == "0910131632") { store_index = 113; } // 강력한 한방 패지키
        else if (_productId == "0910131633") { store_index = 114; } // 특전 강화석 50% 패키지
        else if (_productId == "0910131634") { store_index = 115; } // 특전 강화석 100% 패키지
        else if (_productId == "0910131635") { store_index = 116; } // 뜨거워진 강화석 패키지
        else if (_productId == "0910131636") { store_index = 117; } // 하늘을 나는 날개 패키지
        else if (_productId == "0910131637") { store_index = 118; } // 황금 건 패키지
        else if (_productId == "0910131638") { store_index = 119; } // 강화왕의 건 패지키
        else if (_productId == "0910131639") { store_index = 120; } // 빅데이터 지원군 패키지
        else if (_productId == "0910131640") { store_index = 121; } // 파워 업 석탑 패키지
        else if (_productId == "0910131641") { store_index = 122; } // 허점 드러낸 라브랄 패키지
        else if (_productId == "0910131642") { store_index = 123; } // 허점 최대 드러낸 라브랄 패키지
        else if (_productId == "0910131643") { store_index = 124; } // 아레나 32강 진출 패키지
        else if (_productId == "0910131644") { store_index = 125; } // 아레나 16강 진출 패키지
        else if (_productId == "0910131645") { store_index = 126; } // 아레나 8강 진출 패키지
        else if (_productId == "0910131646") { store_index = 127; } // 아레나 4강 진출 패키지
        else if (_productId == "0910131647") { store_index = 128; } // 데이터 마니아 패키지
        else if (_productId == "0910131648") { store_index = 129; } // 데이터베이스 VIP 패키지
        else if (_productId == "0910131649") { store_index = 130; } // 후회 없는 선택 패키지

        StoreReward(store_index, _tid);

    }
    public void storePurchaseError(string _error)
    {
        // Shows the market's error text after a purchase-failed label.
        CGame.Instance.Window_ok("구매 실패 : " + _error, null);
    }

    public void StoreReward(int _index, string _tid)
    {
        print("StoreReward :        " + _index);
        // Uses the same server request as the permission check, but with the real transaction id
        // instead of the fixed value sent from onClick_buy_button, and with a different callback.
        MyServer.Instance.Rq_PShopBuy(_index, _tid, Callback_Rq_PShopBuy);
    }
    void Callback_Rq_PShopBuy(Hashtable _data)
    {
        // 받음.
        string _result = (string)_data[(int)PROTOCOL.INDEX];
        print("Callback_Rq_PShopBuy : " + _result);
        if (_result == "ok")
        {
            // 상점 구매 종료
            string _data_string = (string)_data[(int)PROTOCOL.DATA];
            List<RewardInfo> kList = new List<RewardInfo>();
            // DATA is tab-separated: the first field is the reward count, then one field per
            // reward. For example, "2\tA\tB" gives a count of 2, then A and B are each parsed by
            // SetString.
            string[] vInString = _data_string.Split('\t');
            int idx = 0;
            int _cnt = System.Convert.ToInt32(vInString[idx++]);
            for (int i = 0; i < _cnt; i++)
            {
                RewardInfo _kInfo = new RewardInfo();
                _kInfo.SetString(vInString[idx++]);
                // Rewards whose parsed index is 0 are dropped, so kList can be shorter than the
                // count.
                if (_kInfo.index != 0) { kList.Add(_kInfo); }
            }
            // 유저 충전 완료처리
            string sZmoney_truxid = (string)_data[(int)PROTOCOL.TRUXID];
            // The TRUXID from the reply is sent to the same store_r log request, with a _complete
            // suffix.
            MyServer.Instance.Rq_MasterRequest("store_r", sZmoney_truxid + "_complete", null);
            CGame.Instance.RewardWindow3_show(kList, () =>
            {
            });
        }
        else if (_result == "80000")
        {
            // 구매 가능한 횟수만큼 이미 다 구매함.
            print("max count");
        }
    }



    void EventCallback(long _uid, string _order)
    {
        // Reselecting the current item does nothing.
        if (kPStoreScrollList.selected == _uid) { return; }
        print("EventCallback " + _uid);

        // The selection is stored and the list redrawn before the table lookup. An unknown uid
        // therefore still becomes selected but leaves the image and price unchanged.
        kPStoreScrollList.selected = _uid;
        kPStoreScrollList.RefreshDisplay();
        TableInfo_pstore _Item = CGameTable.Instance.Get_TableInfo_pstore((int)_uid);
        if (_Item == null)
        {
            print("ERROR ERROE : wrong index : " + _uid);
            return;
        }
        // The English image is the default; only Korean uses pimage.
        string _image = _Item.pimage_en;
        switch (CGame.Instance.sLanguage)
        {
            case "Korean": _image = _Item.pimage; break;
            default:
                break;
        }
        // An image name of "0" means there is no package image, so the generic mark sprite is
        // loaded from Resources instead.
        if (_image != "0")
        {
            Sprite _image_sprite = ResourceManager.loadSprite("package", _image);
            tip_image.sprite = _image_sprite;
        }
        else
        {
            Sprite _image_sprite = Resources.Load<Sprite>("mark");
            tip_image.sprite = _image_sprite;
        }

        pay_value.text = "" + _Item.pay_value;
    }

}
