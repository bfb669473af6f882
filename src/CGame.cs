/*
 * Acts as the game's persistent singleton controller, plus a toolbox of helpers used by other
 * scripts. Awake registers the instance, sets frame rate and screen sleep, adds a CGameDef
 * component and runs m_GPGSM.Setup. Start then runs InitGame, which loads or initializes the local
 * data through kDef and checks network reachability. The remaining members spawn dialog prefabs
 * under the current scene's canvas, instantiate and parent resources, and read item names,
 * descriptions and icons from GameData tables by item-index range. They also provide a tap
 * debounce timer and PlayerPrefs wrappers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class CGame : MonoBehaviour
{
    /// <summary>
    /// Public string fields here are serialized, so Inspector values apply before Awake runs; Awake
    /// overwrites sDevice, sLanguage, sMarket_id and sMarket_token.
    /// </summary>
    public string sDownloadUrl;

    public string sVersion_client = string.Empty;

    public string sMarket = "google";
    public string sMarket_id = string.Empty;
    public string sMarket_token = string.Empty;
    public string sDevice = string.Empty;
    /// <summary>
    /// Localized text picks the Korean strings only when this equals "Korean"; any other value,
    /// including the "English" that Awake assigns, gets the English text.
    /// </summary>
    public string sLanguage = "English";
    public string sCountry = "A1";

    /// <summary>
    /// Awake calls m_GPGSM.Setup() directly, so this reference must be assigned before the object
    /// wakes.
    /// </summary>
    public MyGPGSManager m_GPGSM;
    public MyFireBase m_FireBase;
    public MyAdMob m_AdMob;
    public UnityAdMgr m_UnityAds;

    public CGameDef kDef;

    public bool bGameInit;
    public bool bGameFirst;

    public bool gm_key;

    public static bool bFirstInit
    {
        // Stored as an int in PlayerPrefs; a missing key reads as 0, so it reports false until
        // something sets it to true.
        get { return (PlayerPrefs.GetInt("FirstInit") == 1) ? true : false; }
        set
        {
            int v = (value == true) ? 1 : 0; PlayerPrefs.SetInt("FirstInit", v);
        }
    }

    // Game System
    static CGame s_instance = null;
    /// <summary>
    /// Lazily locates the scene's CGame if Awake has not set s_instance yet; returns null when no
    /// CGame exists in the loaded scenes.
    /// </summary>
    public static CGame Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType(typeof(CGame)) as CGame;
            }

            return s_instance;
        }
    }

    public string ClientAddress_externalIP;
    public int SceneNumber_cur;

    public GameObject Root_ui;


    void Awake()
    {
        // Only the first CGame to wake registers itself and runs setup; a later one logs an error
        // and returns before any of the steps below.
        if (s_instance != null)
        {
            Debug.LogError("Cannot have two instances of CGame.");
            return;
        }

        s_instance = this;

        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Keeps this object alive across SceneChange loads, so the static instance stays valid.
        DontDestroyOnLoad(this);

        sDevice = SystemInfo.deviceUniqueIdentifier;  // 장치 고유의 아이디값
        sLanguage = SystemLanguage.English.ToString();


        sMarket_id = string.Empty;
        sMarket_token = string.Empty;

        // CGameDef is created here, before InitGame uses it; InitGame re-adds it if it has become
        // null.
        kDef = gameObject.AddComponent(typeof(CGameDef)) as CGameDef;

        Time.timeScale = 1f;

        // Seeds the debounce timer so TimeDelay_is reports a delay for the first 0.3 s after
        // startup.
        TimeDelay_set();

        m_GPGSM.Setup();
    }

    void OnApplicationQuit()
    {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }


    void Start()
    {
        StartCoroutine(InitGame());
    }

    /// <summary>
    /// Runs one frame after Start: it loads or initializes local data, then sets bGameInit only
    /// when the network is reachable.
    /// </summary>
    IEnumerator InitGame()
    {
        // Defers the work to the end of the first frame, after every object's Start has run.
        yield return new WaitForEndOfFrame();

        if (kDef == null)
        {
            kDef = gameObject.AddComponent(typeof(CGameDef)) as CGameDef;
        }

        // The presence of this PlayerPrefs key selects between first-time initialization and
        // loading saved values.
        if (PlayerPrefs.HasKey("nadia_hero_init") == false)
        {
            kDef.LocalDB_init();    // 로컬디비정보 초기화
        }
        else
        {
            kDef.LocalDB_load();    // 저장된 내용으로 셋팅
        }


        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            var msg = "Please check the network status.";

            switch (Instance.sLanguage)
            {
                case "Korean": { msg = "네트워크 상태를 확인해주세요."; } break;
            }

            // With no network, the OK dialog's callback quits the application when it returns "0";
            // bGameInit stays false in that case.
            Instance.Window_ok(msg, (rt) =>
            {
                if (rt == "0") { Application.Quit(); }
            });

        }
        else { bGameInit = true; }
    }

    public MyPlayer GetPlayer()
    {
        // Depends on MyServer.Instance and its localGame being set up; this method adds no null
        // checks.
        return MyServer.Instance.localGame.kPlayer;
    }





    void OnApplicationPause(bool pauseStatus)
    {
    }



    //------------------
    // 주요 기능구현 부분
    //------------------

    // 해당 씬으로 움직일때
    public void SceneChange(int number)
    {
        // SceneNumber_cur is updated right after the load request, so it already holds the new
        // number before the scene finishes loading.
        SceneManager.LoadScene(number);
        SceneNumber_cur = number;
    }

    /// <summary>
    /// Every Window_* helper shares one pattern: instantiate a prefab from Resources, look up
    /// Canvas_window again, parent the prefab to it, and pass the message and callback to the
    /// prefab's window script.
    /// </summary>
    public void Window_notice(string _msg, System.Action<string> _callback)
    {
        GameObject go = Instantiate(Resources.Load("prefab/Window_notice"), Vector3.zero, Quaternion.identity) as GameObject;
        // Looked up on every call rather than cached, so the dialog attaches to whichever
        // Canvas_window exists in the current scene; Root_ui is overwritten each time.
        Instance.Root_ui = GameObject.Find("Canvas_window");

        // SetParent keeps the world position by default, so the local position, rotation and scale
        // are reset next to center the dialog on the canvas at unit scale.
        go.transform.SetParent(Root_ui.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        var win = go.GetComponent<CWindowNotice>();
        win.Show(_msg, _callback);
    }

    public void Window_ok(string _msg, System.Action<string> _callback = null)
    {
        GameObject go = Instantiate(Resources.Load("prefab/Window_ok"), Vector3.zero, Quaternion.identity) as GameObject;
        Instance.Root_ui = GameObject.Find("Canvas_window");

        go.transform.SetParent(Root_ui.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        var win = go.GetComponent<CWindowOk>();
        win.Show(_msg, _callback);
    }

    /// <summary>
    /// Unlike the other dialogs, this one returns the spawned object so the caller can keep or
    /// destroy it.
    /// </summary>
    public GameObject Window_yesno(string _title, string _msg, System.Action<string> _callback)
    {
        GameObject go = Instantiate(Resources.Load("prefab/Window_yesno"), Vector3.zero, Quaternion.identity) as GameObject;
        Instance.Root_ui = GameObject.Find("Canvas_window");

        go.transform.SetParent(Root_ui.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        var win = go.GetComponent<CWindowYesNo>();
        win.Show(_title, _msg, _callback);

        return go;
    }

    public void Window_input(string _msg, System.Action<string> _callback)
    {
        GameObject go = Instantiate(Resources.Load("prefab/Window_input"), Vector3.zero, Quaternion.identity) as GameObject;
        Instance.Root_ui = GameObject.Find("Canvas_window");

        go.transform.SetParent(Root_ui.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        var win = go.GetComponent<CWindowInput>();
        win.Show(_msg, _callback);
    }


    public void Window_input2(string _msg, System.Action<string> _callback)
    {
        GameObject go = Instantiate(Resources.Load("prefab/Window_input2"), Vector3.zero, Quaternion.identity) as GameObject;
        Instance.Root_ui = GameObject.Find("Canvas_window");

        go.transform.SetParent(Root_ui.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        var win = go.GetComponent<CWindowInput2>();
        win.Show(_msg, _callback);
    }

    /// <summary>
    /// The float seconds value goes straight to CWindowWait.Show; the optional callback may be
    /// null.
    /// </summary>
    public void Window_wait(float _sec, System.Action<string> _callback = null)
    {
        GameObject go = Instantiate(Resources.Load("prefab/Window_wait"), Vector3.zero, Quaternion.identity) as GameObject;
        Instance.Root_ui = GameObject.Find("Canvas_window");

        go.transform.SetParent(Root_ui.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        var win = go.GetComponent<CWindowWait>();
        win.Show(_sec, _callback);
    }

    /// <summary>
    /// Reuses the CWindowOk script, so the prefab must carry that component.
    /// </summary>
    public void Window_FakeScreen(string _msg, System.Action<string> _callback)
    {
        GameObject go = Instantiate(Resources.Load("prefab/Window_FakeScreen"), Vector3.zero, Quaternion.identity) as GameObject;
        Instance.Root_ui = GameObject.Find("Canvas_window");

        go.transform.SetParent(Root_ui.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        var win = go.GetComponent<CWindowOk>();
        win.Show(_msg, _callback);
    }

    public void GuideTip_show(int _index)
    {
        GameObject go = Instantiate(Resources.Load("prefab/GuideTip"), Vector3.zero, Quaternion.identity) as GameObject;
        Instance.Root_ui = GameObject.Find("Canvas_window");

        go.transform.SetParent(Root_ui.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        var win = go.GetComponent<GuideTip>();
        win.Setup(_index);
    }

    public void Quest_ok(string _msg, System.Action<string> _callback)
    {
        // The incoming message is replaced by a fixed localized text before the window is shown.
        _msg = "Good!\nCheck your reward in your mailbox.";

        switch (Instance.sLanguage)
        {
            case "Korean": { _msg = "잘하셨어요.\n보상은 메일함에서 확인하세요."; } break;
        }

        GameObject go = Instantiate(Resources.Load("prefab/Quest_ok"), Vector3.zero, Quaternion.identity) as GameObject;
        Instance.Root_ui = GameObject.Find("Canvas_window");

        go.transform.SetParent(Root_ui.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        var win = go.GetComponent<CWindowOk>();
        win.Show(_msg, _callback);
    }

    /// <summary>
    /// Reward windows load from the "prefabs/" folder and attach under Reward_root rather than
    /// Canvas_window. Setup runs before addReward, whose return value starts the display with the
    /// callback.
    /// </summary>
    public void RewardWindow_show(List<RewardInfo> RewardList, System.Action _callback)
    {
        GameObject go = Instantiate(Resources.Load("prefabs/rewardWindow2"), Vector3.zero, Quaternion.identity) as GameObject;
        GameObject root = GameObject.Find("Reward_root");

        go.transform.SetParent(root.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        var win = go.GetComponent<RewardWindow2>();
        win.Setup();
        win.addReward(RewardList).Begin(_callback);
    }

    public void RewardWindow3_show(List<RewardInfo> RewardList, System.Action _callback)
    {
        GameObject go = Instantiate(Resources.Load("prefabs/rewardWindow3"), Vector3.zero, Quaternion.identity) as GameObject;
        GameObject root = GameObject.Find("Reward_root");

        go.transform.SetParent(root.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        var win = go.GetComponent<RewardWindow3>();
        win.Setup();
        win.addReward(RewardList).Begin(_callback);
    }

    public Texture2D GetResourceImage(string _imagename)
    {
        string path = _imagename;
        // Resources.Load returns null for a missing path; an asset of another type fails the cast.
        Texture2D tx = (Texture2D)Resources.Load(path);
        return tx;
    }

    public void GameObject_set_texture(GameObject go, Texture2D _tx)
    {
        go.GetComponent<Renderer>().material.mainTexture = _tx;
    }

    public GameObject GameObject_from_prefab(string _prefab_name)
    {
        GameObject go = (GameObject)Instantiate(Resources.Load(_prefab_name, typeof(GameObject)));
        return go;
    }

    public GameObject GameObject_from_prefab(string _prefab_name, GameObject _parent)
    {
        GameObject go = (GameObject)Instantiate(Resources.Load(_prefab_name, typeof(GameObject)));
        // A null parent leaves the object at the scene root; either way, its local scale and
        // position are reset.
        if (_parent != null) { go.transform.SetParent(_parent.transform); }
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    public void GameObject_set_image(GameObject go, string _path)
    {
        Image mImage = go.GetComponent<Image>();
        mImage.sprite = Resources.Load<Sprite>(_path);
    }

    /// <summary>
    /// Searches the whole hierarchy, including inactive objects and source itself, and returns the
    /// first object with that exact name, or null when none matches.
    /// </summary>
    public GameObject GameObject_get_child(GameObject source, string strName)
    {
        Transform[] children = source.GetComponentsInChildren<Transform>(true);

        GameObject kTarget = null;

        foreach (Transform child in children)
        {
            if (child.name == strName)
            {
                kTarget = child.gameObject;
                break;
            }
        }

        return kTarget;
    }


    /// <summary>
    /// _del_time defaults to 2 s, so a spawned object destroys itself unless 0 is passed. Assigning
    /// transform.parent keeps the world transform, which is why the local values are reset
    /// afterwards.
    /// </summary>
    public GameObject GameObject_spawn(string _path, Transform _node = null, float _del_time = 2f)
    {
        GameObject go = GameObject.Instantiate(Resources.Load<GameObject>(_path)) as GameObject;
        if (_node != null) { go.transform.parent = _node; }
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        if (_del_time != 0)
        {
            GameObject.Destroy(go, _del_time);
        }

        return go;
    }


    /// <summary>
    /// The array includes source itself, which is skipped. Destroy takes effect at the end of the
    /// frame, so the children still exist for the rest of this frame.
    /// </summary>
    public void GameObject_del_child(GameObject source)
    {
        Transform[] children = source.GetComponentsInChildren<Transform>(true);

        foreach (Transform child in children)
        {
            if (child.gameObject != source)
            {
                Destroy(child.gameObject);
            }
        }
    }


    //-------------------
    // 부가 기능구현 부분
    //-------------------
    private bool isValid_index(int index)
    {
        // 80000 ~ 80012 소모품
        if (index >= 80000 && index < 80013) { return true; }

        // 81001 ~ 81017 돌
        if (index >= 81001 && index < 81018) { return true; }

        if (index >= 82001) { return true; }

        return false;
    }

    /// <summary>
    /// Picks a table and icon column by index range, with no isValid_index check. Indices below
    /// 10000 read column 4 of the hero table, indices below 82000 read column 2 of the consumable
    /// table, and all others read column 7 of the item table. An index of 0 is treated as 1.
    /// </summary>
    public void IconImage_set(Image icon_image, int _item_index)
    {
        if (_item_index == 0) { _item_index = 1; }
        if (_item_index < 10000)
        {
            List<string> pd = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, _item_index.ToString());
            ImageHelper.setIconImage(icon_image, pd[4]);
        }
        else if (_item_index < 82000)
        {
            List<string> pd = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ConsumableItemListSequence_dic, _item_index.ToString());
            ImageHelper.setIconImage(icon_image, pd[2]);
        }else
        {
            List<string> pd = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ItemListSequence_dic, _item_index.ToString());
            ImageHelper.setIconImage(icon_image, pd[7]);
        }
    }

    /// <summary>
    /// Indices outside isValid_index return an empty string. Consumables use English column 10 or
    /// Korean column 1; equipment uses English column 25 or Korean column 1.
    /// </summary>
    public string Item_name_get(int _item_index)
    {
        if (!isValid_index(_item_index)) { return string.Empty; }

        string _rt;

        if (_item_index < 82000)
        {
            List<string> pd = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ConsumableItemListSequence_dic, _item_index.ToString());

            _rt = pd[10];

            switch (Instance.sLanguage)
            {
                case "Korean": { _rt = pd[1]; } break;
            }


        }
        else
        {
            List<string> pd = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ItemListSequence_dic, _item_index.ToString());

            _rt = pd[25];

            switch (Instance.sLanguage)
            {
                case "Korean": { _rt = pd[1]; } break;
            }

        }

        return _rt;
    }

    /// <summary>
    /// Works like Item_name_get but reads description columns: consumables use 11 or Korean 3,
    /// equipment uses 26 or Korean 2.
    /// </summary>
    public string Item_desc_get(int _item_index)
    {
        
        if (!isValid_index(_item_index)) { return string.Empty; }

        string _rt;

        if (_item_index < 82000)
        {
            List<string> pd = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ConsumableItemListSequence_dic, _item_index.ToString());

            _rt = pd[11];

            switch (Instance.sLanguage)
            {
                case "Korean": { _rt = pd[3]; } break;
            }

        }
        else
        {
            List<string> pd = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ItemListSequence_dic, _item_index.ToString());

            _rt = pd[26];

            switch (Instance.sLanguage)
            {
                case "Korean": { _rt = pd[2]; } break;
            }
        }


        return _rt;
    }

    public string Item_ability_get(int _item_index)
    {
        if (!isValid_index(_item_index)) { return string.Empty; }

        string _rt;


        // Consumables have no ability text. For equipment, column 9 is parsed as an int ability
        // code and converted to text by Common, and int.Parse throws if that cell is not numeric.
        if (_item_index < 82000) _rt = string.Empty;
        else { 
            List<string> pd = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ItemListSequence_dic, _item_index.ToString());

            _rt =GlobalSingleton<Common>.instance.itemBasicAbilityToString( int.Parse(pd[9]));
        }

        return _rt;
    }






    /// <summary>
    /// Loads the prefab from battle/heroAnimUIPrefabs/ plus _name, instantiates it, optionally
    /// parents it to attachNode, and resets local scale to 1 and position to zero.
    /// </summary>
    public GameObject HeroImage_set(string _name, GameObject attachNode)
    {
        string scriptPath = "battle/heroAnimUIPrefabs/";
        string path = scriptPath + _name;
        GameObject prefab = ResourceManager.loadHero(path);

        GameObject hero_image = Instantiate<GameObject>(prefab);
        if (attachNode != null)
        {
            UnityHelper.setParent(hero_image.transform, attachNode.transform, true);
        }
        hero_image.transform.localScale = new Vector3(1, 1, 1);
        hero_image.transform.localPosition = Vector3.zero;

        return hero_image;
    }

    public GameObject HeroImage_set(Hero hero, Transform attachNode)
    {
        // Uses the hero's FullImage name as the prefab name and reads attachNode.gameObject, so
        // attachNode must not be null.
        GameObject hero_image = HeroImage_set(hero.FullImage, attachNode.gameObject);
        return hero_image;
    }

    public GameObject EffectStart(string _name, float _time, Transform _node)
    {
        GameObject prefab = ResourceManager.loadEffect(_name);
        // A missing effect logs an error and returns null, so callers must check the result.
        if (!prefab)
        {
            Debug.LogError("ERROR: EffectStart loadEffect - "+_name);
            return null;
        }

        GameObject go = GameObject.Instantiate(prefab);
        
        // EndTime is set before AddTo, so the effect has its lifetime when it is attached to
        // _node.
        go.GetComponent<BaseEffect>().EndTime = _time;
        go.GetComponent<BaseEffect>().AddTo(_node);

        return go;
    }

    /// <summary>
    /// Builds an item button under _node and returns it, or returns null when nothing is built.
    /// Indices of 82000 and above always produce an equipment button with no count shown. Below
    /// 82000, only the listed consumable indices produce a button with _item_count. For example,
    /// 81005 builds a button, while 80002 or 80010 return null.
    /// </summary>
    public HeroManagerItemBtn RewardButtonDisplay(int _item_index, int _item_count, GameObject itemBtn_prefab, GameObject _node)
    {
        HeroManagerItemBtn result = null;
        string index = _item_index + "";
        if(_item_index < 82000)
        {
            switch (_item_index)
            {
                case 81001: //monster stone
                case 81002: //monster stone
                case 81003: //monster stone
                case 81004: //monster stone
                case 81005: //monster stone
                case 81006: //monster stone
                case 81007: //monster stone
                case 81008: //monster stone
                case 81009: //monster stone
                case 81010: //monster stone
                case 81011: //monster stone
                case 81012: //monster stone
                case 81013: //monster stone
                case 81014: //monster stone
                case 81015: //monster stone
                case 81016: //monster stone
                case 81017: //monster stone
                case 80000: //monster envlope
                case 80001: //monster envlope
                case 80003: //monster envlope
                case 80004: //monster envlope
                case 80005: //monster envlope
                case 80006: //monster envlope
                case 80007: //monster envlope
                case 80008: //monster envlope
                    // The item index is passed as its decimal string; the item object supplies the
                    // icon, level, count, grade and enchant values shown on the button.
                    ConsumableItem consumableItem_instance = new ConsumableItem();
                    consumableItem_instance.initItemConsumable(index, _item_count, 0);

                    result = GameObject.Instantiate(itemBtn_prefab).GetComponent<HeroManagerItemBtn>();
                    UnityHelper.setParent(result.transform, _node.transform, true);
                    result.transform.localScale = new Vector3(1,1,1);
                    result.printImage(consumableItem_instance.IconImage);
                    result.printLevel(consumableItem_instance.Level);
                    result.printCount(consumableItem_instance.HaveCount);
                    result.printGrade(consumableItem_instance.Grade);
                    result.printEnchantNum(consumableItem_instance.EnchantNum);
                    break;
                case 80002:
                    break;
                default:

                    break;
            }
        } else
        {
            EquipItem equipItem_instance = new EquipItem();
            // Equipment is initialized with a count of 1, and _item_count is not used on this
            // branch.
            equipItem_instance.initItemEquip(index, 1, 0, 0);
            result = GameObject.Instantiate(itemBtn_prefab).GetComponent<HeroManagerItemBtn>();
            UnityHelper.setParent(result.transform, _node.transform, true);
            result.transform.localScale = new Vector3(1, 1, 1);
            result.printImage(equipItem_instance.IconImage);

            result.printLevel(equipItem_instance.Level);
            result.printGrade(equipItem_instance.Grade);
            result.printEnchantNum(equipItem_instance.EnchantNum);
        }
        return result;
    }

    float fTimeDelay;
    /// <summary>
    /// Debounce check: returns true while fewer than fDelayTime seconds have passed since the last
    /// accepted call, and returns false and restarts the timer otherwise. Example: accepted at 10.0
    /// s, a call at 10.2 s with 0.3 returns true without resetting, and a call at 10.35 s returns
    /// false and stores 10.35.
    /// </summary>
    public bool TimeDelay_is(float fDelayTime = 0.3f)
    {
        if (Time.time < fTimeDelay + fDelayTime) { return true; }
        else { TimeDelay_set(); }
        return false;
    }

    void TimeDelay_set()
    {
        fTimeDelay = Time.time;
    }


    /// <summary>
    /// Returns a random permutation of 0..ranLength-1 by swapping each slot with a random later
    /// slot. Random.Range with ints excludes its upper bound, so the pick falls in i..ranLength-1.
    /// For example, ranLength 3 might yield {2,0,1}.
    /// </summary>
    int[] RandomArray(int ranLength)
    {
        int[] row = new int[ranLength];
        for (int i = 0; i < ranLength; i++)
        {
            row[i] = i;
        }

        for (int i = 0; i < ranLength; i++)
        {
            int random = UnityEngine.Random.Range(i, ranLength);
            int temp = row[random];
            row[random] = row[i];
            row[i] = temp;
        }
        return row;
    }

    /// <summary>
    /// A missing key is first written with the default, so later reads and HasKey checks see the
    /// same value; it returns the stored int.
    /// </summary>
    public int LocalDB_load(string _key, int _defaut = 0)
    {
        if (PlayerPrefs.HasKey(_key) == false)
        {
            PlayerPrefs.SetInt(_key, _defaut);
        }

        var numb = PlayerPrefs.GetInt(_key);
        return numb;
    }

    public void LocalDB_save(string _key, int _value)
    {
        PlayerPrefs.SetInt(_key, _value);
    }

    //섞기 알고리즘
    private List<T> ShuffleList<T>(List<T> inputList)
    {
        List<T> randomList = new List<T>();

        System.Random r = new System.Random();
        foreach (T item in inputList)
        {
            // The upper bound is exclusive, so positions 0..Count are all possible, including the
            // end. The input list is left unchanged.
            randomList.Insert(r.Next(0, randomList.Count + 1), item); //add it to the new list at a random position
        }

        return randomList; //return the new random list
    }
}
