/*
 * Runs the tower coin shop. Init rebuilds a horizontal grid with one TowerStoreItem per store
 * table row. A buy press checks the coin balance locally and then asks the server, and the reply
 * updates the coin count, shows the rewards and refreshes the labels. kPlayer is cached in Start,
 * so a purchase needs Start to have run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class TowerStore : MonoBehaviour
{
    public Text m_text_elemental;
    public Text m_text_tower_coin;

    public GameObject kGridNode;
    public GameObject kGridItem;

    public TopBar topBar;

    private MyPlayer kPlayer;

    void Awake()
    {
     

    }
    
    void Start()
    {
        kPlayer = GlobalSingleton<GameData>.instance.PlayerData.kPlayer;
        m_text_elemental.text = CGameTable.Instance.Get_text(2114);
        m_text_tower_coin.text = "" + kPlayer.kPlayerInfo.tower_coin;
    }

    public void Init()
    {
        int itemCount = 0;
        Grid_clear();
        foreach (TableInfo_towerstore table in CGameTable.Instance.kInfo_towerstore)
        {
            // Null rows are skipped and not counted, so the width matches the items actually
            // added.
            if (table == null) continue;
            Grid_AddItem(table);
            itemCount++;
        }
        Grid_resize(itemCount);

    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
        }
    }

    void Grid_AddItem(TableInfo_towerstore table)
    {
        GameObject kObject = Instantiate(kGridItem);
        TowerStoreItem kIcon = kObject.GetComponent<TowerStoreItem>();

        UnityHelper.setParent(kIcon.transform, kGridNode.transform);
        kIcon.transform.localScale = new Vector3(1, 1, 1);
        kIcon.InitStoreItem(table.index);
        kIcon.title.text = "" + CGameTable.Instance.Get_text(table.name);
        kIcon.desc.text = "" + CGameTable.Instance.Get_text(table.desc);
        ImageHelper.setIconImage(kIcon.itemImage, table.icon);
        kIcon.payLabel.text = "" + table.pay_value;

        // Each listener captures its own row's index, so every button buys its own item.
        kIcon.payBtn.onClick.AddListener(() => { onClick_tower_buy(table.index); });
    }

    public void Grid_clear()
    {
        foreach (Transform transform in kGridNode.transform)
        {
            // Destroy takes effect at the end of the frame, so the old children still exist while
            // Init adds the new ones.
            Destroy(transform.gameObject);
        }
    }

    public void Grid_resize(int count)
    {
        Vector2 size = kGridNode.GetComponent<GridLayoutGroup>().cellSize;
        Vector2 spacing = kGridNode.GetComponent<GridLayoutGroup>().spacing;

        Vector2 _vec2 = size;
        // The width is count cells plus the gaps between them; for example, 3 cells of 200 with
        // spacing 10 give 3*200 + 2*10 = 620, and the height stays the cell height.
        _vec2.x = (size.x * count) + (spacing.x * (count - 1));
        kGridNode.GetComponent<RectTransform>().sizeDelta = _vec2;
    }

    public void onClick_tower_buy(int _index)
    {
        print("onClick_tower_buy " + _index);

        TableInfo_towerstore _table = CGameTable.Instance.Get_TableInfo_towerstore(_index);
        // A balance below the price shows a notice with text 2123 and sends no request.
        if (kPlayer.kPlayerInfo.tower_coin < _table.pay_value)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2123), null);
            return;
        }
        MyServer.Instance.Rq_Tower_store_buy(_index, Callback_Rq_Tower_store_buy);
        
    }

    void Callback_Rq_Tower_store_buy(Hashtable _data)
    {
        string _result = (string)_data[(byte)0];
        print("Callback_Rq_Tower_store_buy : " + _result);
        if (_result == "ok")
        {
            string _param = (string)_data[(byte)1];
            int _coin = (int)_data[(byte)2];

            // Key 2 carries the new balance from the server, and it replaces the local value
            // instead of the price being subtracted here.
            GlobalSingleton<GameData>.instance.PlayerData.kPlayer.kPlayerInfo.tower_coin = _coin;

            List<RewardInfo> rewardList = new List<RewardInfo>();
            rewardList.Clear();
            // The reward string is tab separated, with the count first and then one field per
            // reward; for example, "2\tA\tB" yields two RewardInfo, built from A and B.
            string[] data = _param.Split('\t');
            int dataIndex = 0;
            int _count = Convert.ToInt32(data[dataIndex++]);
            for (int i = 0; i < _count; i++)
            {
                RewardInfo _info = new RewardInfo();
                print("" + _info.index);

                _info.SetString(data[dataIndex++]);
                rewardList.Add(_info);
            }

            // Errors from the reward window are logged and swallowed, so the top bar and coin
            // label still refresh.
            try
            {
                CGame.Instance.RewardWindow_show(rewardList, delegate ()
                {
                });
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError(e.StackTrace);
             
            }

            topBar.updateTopBar();

            // kPlayer came from the same GameData path in Start, so this shows the balance set
            // above.
            m_text_tower_coin.text = "" + kPlayer.kPlayerInfo.tower_coin;
        }
    }
}
