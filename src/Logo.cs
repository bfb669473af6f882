/*
 * Drives the title screen's startup as a chain of coroutines. GameStart waits in turn on store
 * sign-in, a downloaded game-info text that can block on service state or client version, asset
 * bundle downloads, table setup, terms acceptance, server init and the game-server connection. It
 * then shows the account panel and starts GameStart2, which copies the server's player record into
 * GameData and reveals the start button that loads the lobby. The account reset and link flows
 * rewrite the stored identity for the current server type, save it locally and quit. Private flags
 * set by callbacks release the WaitUntil steps.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

using ExitGames.Client;
using ExitGames.Client.Photon;


using System.Xml.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;


public class Logo : MonoBehaviour 
{
    public BasePopup popupNode;

    /////////////////////////////////////////////////////////////////////
    // all test
    /////////////////////////////////////////////////////////////////////
    public GameObject lobbyscene;
    public GameObject startBtnObj;
    public Text startBtn_text;
    public Text m_btn_text_accountchange;
    public Text m_btn_text_accountlink;
    public GameObject accountPanel;
    public GameObject accountlinkBtn;

    public Slider progress;

    public Text m_user;
    public Text m_version;

    public GameObject displayLabelObj;

    /// <summary>
    /// Set by the sign-in callback whatever the result; GameStart waits on it.
    /// </summary>
    private bool bGoogleLoginOk = false;
    /// <summary>
    /// Ends true only when the game-info download succeeds and is not blocked, or when the
    /// service-off window's callback releases it; GameStart waits on it.
    /// </summary>
    private bool LoadGameInfoOK = false;
    
    private int gm_code = 0;
    
    private void Awake()
    {
    }
    
    // Use this for initialization
    void Start () 
    {
        // Every panel stays hidden until the startup coroutine reaches the step that needs it.
        UnityHelper.setActive(progress, false);
        startBtnObj.SetActive(false);
        accountPanel.SetActive(false);
        lobbyscene.SetActive(false);
        StartCoroutine(GameStart());
    }

    /////////////////////////////////////////////////
    // GameStart
    /////////////////////////////////////////////////
    IEnumerator GameStart()
    {
        yield return new WaitForEndOfFrame();
        lobbyscene.SetActive(true);

        ///////////////////////////////////////////////////
        // Google Play login
        ///////////////////////////////////////////////////
        LoadingGirl.instance.printLoadingLabel("Initialize the game.");
        
        // A failed sign-in leaves sMarket_id empty but still releases the wait, so startup goes on
        // without a store account.
        CGame.Instance.m_GPGSM.SignIn((_rt) =>
        {
            if( _rt == "success")
            {
                CGame.Instance.sMarket_id = "" + Social.localUser.id;
            }
            else
            {
                CGame.Instance.sMarket_id = "";
            }
            bGoogleLoginOk = true;
        });

        yield return new WaitUntil(() => bGoogleLoginOk == true);

        SoundManager.instance.PlayBGM ("bgm_logo");

        yield return new WaitForSeconds (1f);
        
        LoadingGirl.instance.printLoadingLabel("Requesting game information ...");
        yield return StartCoroutine (LoadGameInfoFromCDN ());
        yield return new WaitUntil(() => LoadGameInfoOK == true);
        // Set from the live nickname first, then replaced by the field matching the server type;
        // any other type keeps the live nickname.
        m_user.text = "" + CGame.Instance.GetPlayer().nickname;
        if (MyServer.Instance.ServerType == "Live")
        {
            m_user.text = "" + CGame.Instance.GetPlayer().nickname;
        }
        if (MyServer.Instance.ServerType == "Test")
        {
            m_user.text = "" + CGame.Instance.GetPlayer().nickname_Test;
        }
        if (MyServer.Instance.ServerType == "Deve")
        {
            m_user.text = "" + CGame.Instance.GetPlayer().nickname_Deve;
        }
        // Example: server type "Test" with client version "1.2" gives "Test 1.2".
        m_version.text = "" + MyServer.Instance.ServerType + " " + CGame.Instance.sVersion_client;

        LoadingGirl.instance.printLoadingLabel("Starting downloading data ...");
        // Always true, so bundles are always downloaded at this step.
        bool loadAssetBundle = true;
        if (loadAssetBundle)
            yield return StartCoroutine(LoadAssetBundles());

        LoadingGirl.instance.printLoadingLabel("Initializing game table ...");
        ///////////////////////
        // Values Loading
        ///////////////////////
        CGameTable.Instance.InitTableData();
        // These labels depend on the table that InitTableData loads just above.
        startBtn_text.text = CGameTable.Instance.Get_text(2052);
        m_btn_text_accountchange.text = CGameTable.Instance.Get_text(2075);
        m_btn_text_accountlink.text = CGameTable.Instance.Get_text(2076);

        print(">>>>> Wait bGameInit");
        yield return new WaitUntil(() => CGame.Instance.bGameInit == true);

        // The terms window appears only before the first init; the following wait holds until the
        // player accepts, since only an "ok" result sets bFirstInit.
        if (CGame.bFirstInit == false)
        {
            print("bFirstInit");
            ShowTermsWindows();
        }
        yield return new WaitUntil(() => CGame.bFirstInit == true);

        print(">>>>> Wait bServerInit");
        /////////////////////////////
        // ServerInit
        /////////////////////////////
        yield return new WaitUntil(() => MyServer.Instance.bServerInit == true);
        
        LoadingGirl.instance.showLoadingGirl();
        LoadingGirl.instance.printLoadingLabel(CGameTable.Instance.Get_text(2062));

        // The connection completes asynchronously; bGameServer_ok is polled on the next line.
        MyServer.Instance.localGame.ConnectCall();
        yield return new WaitUntil(() => MyServer.Instance.bGameServer_ok == true);
        print(">>>>> bGameServer_ok");

        LoadingGirl.instance.hideLoadingGirl();
        accountPanel.SetActive(true);

        // The "onestore" market gets no account-link button.
        if (CGame.Instance.sMarket == "onestore")
        {
            accountlinkBtn.SetActive(false);
        }

        // GameStart2 runs as its own coroutine and GameStart ends here; the account buttons start
        // GameStart2 again when pressed.
        StartCoroutine(GameStart2());
    }

    IEnumerator GameStart2()
    {
        yield return new WaitForEndOfFrame();

        LoadingGirl.instance.printLoadingLabel(CGameTable.Instance.Get_text(2064));
        /////////////////////////////
        // 유저정보
        /////////////////////////////
        if (!GlobalSingleton<GameData>.instance.IsGameDataInit)
            GlobalSingleton<GameData>.instance.initGameData();

        // Reuses the existing player object if there is one, otherwise creates one, then fills it
        // from the server's player info before storing it.
        CPlayer Player = GlobalSingleton<GameData>.instance.PlayerData;
        if( Player == null)
            Player = new CPlayer();

        Player.initPlayerInfo(CGame.Instance.GetPlayer().kPlayerInfo);

        GlobalSingleton<GameData>.instance.initPlayerData(Player);

        /////////////////////////////
        // HeroList
        /////////////////////////////
        Debug.Log("initPlayerData    nickName:" + Player.NickName + " puid:" + Player.puid);

        List<HeroInfo> HeroList = CGame.Instance.GetPlayer().HeroList;
        // Heroes are added before decks, which refer to heroes by their index passed as a string.
        foreach ( HeroInfo kInfo in HeroList)
        {
            GlobalSingleton<GameData>.instance.PlayerData.HeroAddFromServer(kInfo);
        }

        /////////////////////////////
        // DeckList
        /////////////////////////////
        List<DeckInfo> DeckList = CGame.Instance.GetPlayer().DeckList;
        foreach ( DeckInfo kInfo in DeckList)
        {
            GlobalSingleton<GameData>.instance.PlayerData.addHeroToDeck(kInfo.deckType, kInfo.deckSlot, kInfo.heroIdx.ToString(), false);
        }

        /////////////////////////////
        // ItemList
        /////////////////////////////
        List<ItemInfo> ItemList = CGame.Instance.GetPlayer().ItemList;
        foreach ( ItemInfo kInfo in ItemList)
        {
            GlobalSingleton<GameData>.instance.PlayerData.addItemFromServer(kInfo);
        }

        List<MissionInfo> MissionList = CGame.Instance.GetPlayer().MissionList;
        foreach ( MissionInfo kInfo in MissionList)
        {
        }

        List<AchieveInfo> AchieveList = CGame.Instance.GetPlayer().AchieveList;
        foreach ( AchieveInfo kInfo in AchieveList)
        {
            if (kInfo.reward_ok == 1)
            {
            }
        }

        GlobalSingleton<GameData>.instance.PlayerData.Achieve_add_hero_skill();

        LoadingGirl.instance.hideLoadingGirl();

        com.adjust.sdk.Adjust.Set_event("ADJUST_EVENT_TOKEN");

        // The start button appears only after all player data has been copied.
        startBtnObj.SetActive(true);

        Debug.Log("GameStart2 complete");
    }

    //////////////////////////////
    // 계정삭제 버튼
    //////////////////////////////
    public void pressedAccountBtn()
    {
        // Presses are ignored while CGame's 0.3-second delay check reports true, which drops
        // repeated taps.
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;
        SoundManager.instance.PlaySound("eff_ui_botton_com");

        // Hides the panel and reruns GameStart2, which copies the player data again and shows the
        // start button.
        accountPanel.SetActive(false);
        StartCoroutine(GameStart2());
    }

    public void pressedAccountReset()
    {
        // Expects "nickname:userid", for example "Alice:HR42" gives nickname "Alice" and id
        // "HR42"; "close" cancels, and input without exactly one colon or with an empty part is
        // dropped silently.
        CGame.Instance.Window_input2(CGameTable.Instance.Get_text(2030), (rt)=>
        {
            if( rt == "close")
                return;
            string str = rt;
            string[] strs = str.Split(':');
            if (strs.Length == 2)
            {
                if (strs[0] == "" || strs[1] == "")
                    return;
                // An id without "HR" shows the error text and changes nothing.
                if (!strs[1].Contains("HR"))
                {
                    CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2032), null);
                    return;
                }
                // Only the fields for the current server type are overwritten; the server is then
                // asked for the nickname belonging to the entered id.
                MyPlayer kPlayer = CGame.Instance.GetPlayer();
                if (MyServer.Instance.ServerType == "Live")
                {
                    kPlayer.nickname = strs[0];
                    kPlayer.user_id = strs[1];
                }
                if (MyServer.Instance.ServerType == "Test")
                {
                    kPlayer.nickname_Test = strs[0];
                    kPlayer.user_id_Test = strs[1];
                }
                if (MyServer.Instance.ServerType == "Deve")
                {
                    kPlayer.nickname_Deve = strs[0];
                    kPlayer.user_id_Deve = strs[1];
                }

                MyServer.Instance.Rq_MasterRequest("nicknamebyuserid", strs[1], Callback_Rq_MasterRequest);
            }
        });
        return;
    }

    public void Callback_Rq_MasterRequest(ExitGames.Client.Photon.Hashtable _data)
    {
        Debug.Log("Callback_Rq_MasterRequest");

        // _data[0] carries the result code; on "ok", _data[1] holds "nickname:userid", split the
        // same way as the typed input.
        string strCode = (string)_data[0];
        print("Callback_Rq_MasterRequest : "+strCode);
        if ( strCode == "ok")
        {
            string user_id_nickname = (string)_data[1];
            string[] strs = user_id_nickname.Split(':');

            MyPlayer kPlayer = CGame.Instance.GetPlayer();
            if (MyServer.Instance.ServerType == "Live")
            {
                kPlayer.nickname = strs[0];
                kPlayer.user_id = strs[1];
            }
            if (MyServer.Instance.ServerType == "Test")
            {
                kPlayer.nickname_Test = strs[0];
                kPlayer.user_id_Test = strs[1];
            }
            if (MyServer.Instance.ServerType == "Deve")
            {
                kPlayer.nickname_Deve = strs[0];
                kPlayer.user_id_Deve = strs[1];
            }

            // The new identity is saved locally and the app quits once the player closes the
            // message, so the next launch starts with it.
            CGame.Instance.kDef.LocalDB_save();
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2031), (rttt) =>
            {
                Application.Quit();
            });
        }
        else
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2032), null);
        }
    }

    //////////////////////////////
    // 계정연동 버튼
    //////////////////////////////
    public void pressedAccountLinkBtn()
    {
        Debug.Log("pressedAccountLinkBtn");
        // A "no" answer cancels; otherwise the store sign-in runs again and, on success, the
        // server is asked about the store account id.
        CGame.Instance.Window_yesno("Notice", CGameTable.Instance.Get_text(2033), (rt)=>
        {
            if( rt == "no")
                return;
            CGame.Instance.m_GPGSM.SignIn((rtt) =>
            {
                if( rtt == "success")
                {
                    Debug.Log("계정연동 " + Social.localUser.userName );
                    CGame.Instance.sMarket_id = "" + Social.localUser.id;
                    MyServer.Instance.Rq_PlayerMarketID(CGame.Instance.sMarket_id, Callback_Rq_PlayerMarketID);
                }
                else
                {
                    CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2032), null);
                }
            });
        });
    }
    public void Callback_Rq_PlayerMarketID(ExitGames.Client.Photon.Hashtable _data)
    {
        // Any code other than "ok" binds the store id to the current player; "ok" offers a switch
        // to the account the server returned.
        string strCode = (string)_data[0];
        if( strCode != "ok")
        {
            MyServer.Instance.Rq_PlayerInfo_set_marketid(CGame.Instance.sMarket_id);
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2034), (rttt) =>
            {
                Application.Quit();
            });
            // bLink is set before the player closes the message, and the app quits on close.
            CGame.Instance.m_GPGSM.bLink = true;
        }
        else
        {
            CGame.Instance.Window_yesno("Notice", CGameTable.Instance.Get_text(2035), (rt)=>
            {
                if( rt == "yes")
                {
                    // Here _data[1] is the user id and _data[2] the nickname, the reverse of the
                    // colon order used in the reset flow.
                    MyPlayer kPlayer = MyServer.Instance.localGame.kPlayer;
                    if (MyServer.Instance.ServerType == "Live")
                    {
                        kPlayer.user_id = (string)_data[1];
                        kPlayer.nickname = (string)_data[2];
                    }
                    if (MyServer.Instance.ServerType == "Test")
                    {
                        kPlayer.user_id_Test = (string)_data[1];
                        kPlayer.nickname_Test = (string)_data[2];
                    }
                    if (MyServer.Instance.ServerType == "Deve")
                    {
                        kPlayer.user_id_Deve = (string)_data[1];
                        kPlayer.nickname_Deve = (string)_data[2];
                    }
                    // Saves and quits as in the reset flow; a "no" answer leaves everything
                    // unchanged.
                    CGame.Instance.kDef.LocalDB_save();
                    CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2034), (rttt) =>
                    {
                        Application.Quit();
                    });
                    CGame.Instance.m_GPGSM.bLink = true;
                }
            });
        }
    }

    public void pressedGoogleLogin()
    {
        // Same steps as pressedAccountBtn.
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;
        SoundManager.instance.PlaySound("eff_ui_botton_com");

        accountPanel.SetActive(false);
        StartCoroutine(GameStart2());
    }

    public void pressedGoogleLogout()
    {
    }

    //////////////////////////////
    // 스타트
    //////////////////////////////
    public void pressedStartBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;
        SoundManager.instance.PlaySound("eff_ui_botton_com");

        // Hidden before the scene change so the button cannot be tapped again meanwhile.
        startBtnObj.SetActive(false);
        LoadingGirl.instance.changeScene("scLobby");
    }

    private IEnumerator LoadGameInfoFromCDN()
    {
        // Both the game-info URL and the download base URL depend on the database server and
        // server type; url stays empty when no branch matches.
        string url = "";
        if (MyServer.Instance.DatabaseServer == "VALSANEX001")
        {
            if (MyServer.Instance.ServerType == "Deve")
            {
                url = "http://gameinfo-host.example:20080/godofheroes.txt";
                CGame.Instance.sDownloadUrl = "http://gameinfo-host.example:50080";
            }
            if (MyServer.Instance.ServerType == "Test")
            {
                url = "http://gameinfo-host.example:50080/godofheroes.txt";
                CGame.Instance.sDownloadUrl = "http://gameinfo-host.example:50080";
            }
            if (MyServer.Instance.ServerType == "Live")
            {
                url = "http://gameinfo-host.example:50080/godofheroes.txt";
                CGame.Instance.sDownloadUrl = "http://cdn-host.example";
            }
        }
        if (MyServer.Instance.DatabaseServer == "HRGB002")
        {
        }
        print("LoadGameInfoFromCDN "+url);
        UnityWebRequest www = UnityWebRequest.Get(url);
        yield return www.SendWebRequest();

        // On a network or HTTP error the message is shown and LoadGameInfoOK stays false, so
        // GameStart stays at its wait.
        if (www.isNetworkError || www.isHttpError) 
        {
            print("LoadGameInfoFromCDN "+www.error);
            CGame.Instance.Window_ok("" + www.error, null);
        }
        else 
        {
            // Set before the check; Check_gameinfo runs in the same frame, so a blocked result
            // turns it back to false before GameStart's wait polls it.
            LoadGameInfoOK = true;
            // Nicknames containing "gm_" skip the check and keep the flag true.
            if( CGame.Instance.GetPlayer().nickname.Contains("gm_") )
                yield break;
            bool bblock = Check_gameinfo(www.downloadHandler.text);
            if( bblock == true)
            {
                LoadGameInfoOK = false;
            }
        }

    }

    private bool Check_gameinfo(string gameinfo)
    {
        // Each line splits on ':' into key, value and optional notice; the first blocking line
        // ends the scan and returns true, otherwise false. Example: "service:off:Back soon" shows
        // "Back soon", while "service:off" shows the built-in notice.
        string[] arrInfo = gameinfo.Split('\n');
        for(int i=0; i<arrInfo.Length; i++)
        {
            string[] strs = arrInfo[i].Split(':');
            if( strs[0].Contains("service"))
            {
                if( strs[1].Contains("off"))
                {
                    string notice = "서버 점검중입니다 ...";
                    if (strs.Length > 2)
                        notice = strs[2];
                    // For one particular external address, closing the window sets LoadGameInfoOK
                    // so startup continues; on any other address the app quits.
                    CGame.Instance.Window_ok(notice, (rt) =>
                    {
                        if( CGame.Instance.ClientAddress_externalIP.Contains("203.0.113.10"))
                        {
                            LoadGameInfoOK = true;
                        }
                        else
                        {
                            Application.Quit();
                        }
                    });
                    return true;
                }
            }
            if( strs[0].Contains("version"))
            {
                // Numeric comparison of each dot-separated part, so "1.10" is newer than "1.9".
                if( CompareVersion(CGame.Instance.sVersion_client, strs[1]) < 0)
                {
                    string notice = "게임을 업데이트 하여주시기 바랍니다.";
                    // Closing this window opens the store page only for the "google" market; the
                    // flag stays false, so startup does not continue.
                    CGame.Instance.Window_ok(notice, (rt) =>
                    {
                        if( CGame.Instance.sMarket == "google")
                        {
                            Application.OpenURL("https://play.google.com/store/apps/details?id=com.solvanix.godofheroesgb");
                        }
                    });
                    return true;
                }
            }
        }

        return false;
    }

    private static int CompareVersion(string a, string b)
    {
        // Parts are compared as integers from left to right, with missing or unparsable parts
        // counted as 0. Example: "1.2" against "1.2.0" gives 0, "2.0" against "1.9" gives 1. Trim
        // also drops a trailing carriage return from a CRLF line.
        string[] pa = a.Trim().Split('.');
        string[] pb = b.Trim().Split('.');
        int n = Math.Max(pa.Length, pb.Length);
        for (int i = 0; i < n; i++)
        {
            int va = 0, vb = 0;
            if (i < pa.Length) int.TryParse(pa[i].Trim(), out va);
            if (i < pb.Length) int.TryParse(pb[i].Trim(), out vb);
            if (va != vb)
                return va.CompareTo(vb);
        }
        return 0;
    }

    private IEnumerator LoadAssetBundles()
    {
        BaseLoader.init();

        UnityHelper.setActive(progress, true);
        // Waits one frame at a time until the manager reports itself ready.
        while (AssetBundleManager.Initialized == false)
            yield return null;     
        
        print(">>>>>>>>>> AssetBundleManager.Initialized");

        // Bundle names come one per line from the assetbundlenames text asset; lines that are
        // blank after trimming are skipped.
        string names = Resources.Load<TextAsset>("assetbundlenames").text;
        string[] assetBundles = names.Split('\n');
        foreach (var it in assetBundles)
        {
            string bundleName = it.Trim();
            if(string.IsNullOrEmpty(bundleName))
                continue;

            LoadingGirl.instance.printLoadingLabel("download : " + bundleName);
            print(">>>>>>>>>> loading asset " + bundleName);

            // An exception when starting a load stops the loop, so later bundles are not loaded,
            // but clearCache and hiding the slider still run.
            try
            {
                AssetBundleManager.LoadAssetBundle(bundleName);
            }
            catch (Exception err)
            {
                LoadingGirl.instance.printLoadingLabel("failed to load asset");
                break;
            }

            // Bundles load one after another; each frame the slider shows the current bundle's
            // download progress.
            while (AssetBundleManager.IsLoaded(bundleName) == false)
            {
                float p = AssetBundleManager.GetProgressDownloading(bundleName);
                progress.value = p;
                yield return null;
            }
        }

        AssetBundleManager.clearCache();

        UnityHelper.setActive(progress, false);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
        }
    }

    private void ShowTermsWindows()
    {
        UnityEngine.Object obj = Resources.Load("prefab/Window_term2");
        GameObject objPopup = (GameObject)GameObject.Instantiate(obj, Vector3.zero, Quaternion.identity);
        CGame.Instance.Root_ui = GameObject.Find("Canvas_window");
        // SetParent keeps the world position by default, so the local transform is reset
        // afterwards to center the window under Canvas_window.
        objPopup.transform.SetParent(CGame.Instance.Root_ui.transform);
        objPopup.transform.localPosition = Vector3.zero;
        objPopup.transform.localRotation = Quaternion.identity;
        objPopup.transform.localScale = Vector3.one;
        var script = objPopup.GetComponent<CWindowTerm2>();
        
        script.Show("OK?", (rt) =>
        {
            
            // Only an "ok" result sets bFirstInit; any other result leaves GameStart waiting.
            if(rt == "ok")
            {
                print("rt: " + rt);
                CGame.bFirstInit = true;
            }
        });
    }
}
