/*
 * One item in the general store. initStoreItemSlot reads a store table row by index, fills the
 * title, description, icon and price, caches the numeric columns exposed by the properties and
 * picks the store id for the current market. Items with pay type 4 show a countdown, refreshed
 * once a second by a coroutine, in place of a price.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class StoreItemSlot : MonoBehaviour
{
    public Text   title;
    public Image  itemImage; 
	public Text   desc;                
    public Image  payTypeImage;       
    public Text   payLabel;
    public Button payBtn;
    public Text firstPurchaseBonusLabel;
    public Text resetRemainTimeLabel;
    

    string storeItemIdx;
    int storeItemType;
    int itemCountMin;
    int itemCountMax;
    int storePayType;
    float firstPurchaseBonus;
    int freeResetTime;
    string storeID;

    public string StoreItemIdx
    {
        get { return storeItemIdx; }
    }

    public int StoreItemType
    {
        get { return storeItemType; }
    }

    public int ItemCountMin
    {
        get { return itemCountMin; }
        set { itemCountMin=value; }
    }

    public int ItemCountMax
    {
        get { return itemCountMax; }
        set { itemCountMax=value; }
    }

    public int StorePayType
     {
        get { return storePayType; }
     }

    public float FirstPurchaseBonus
    {
        get { return firstPurchaseBonus; }
    }

    public float FreeResetTime
    {
        get { return freeResetTime; }
    }

    public string StoreID
    {
        get { return storeID; }
        set { storeID = value; }
    }


    public void initStoreItemSlot(string idx)
    {
        storeItemIdx = idx;

        List<string> storeSF = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.StoreListSequence_dic, idx);

        // Columns 13 and 14 are the default title and description, replaced by columns 2 and 3
        // when sLanguage is "Korean".
        title.text = storeSF[13];
        switch (CGame.Instance.sLanguage)
        {
            case "Korean":
                title.text = storeSF[2];
                break;
        }
        desc.text = storeSF[14];
        switch (CGame.Instance.sLanguage)
        {
            case "Korean":
                desc.text = storeSF[3];
                break;
        }

        ImageHelper.setIconImage(this.itemImage, storeSF[1]);
        this.payLabel.text = storeSF[8];

        // int.Parse throws FormatException on a non-numeric cell, stopping the setup partway.
        storeItemType = int.Parse(storeSF[4]);
        itemCountMin = int.Parse(storeSF[5]);
        itemCountMax = int.Parse(storeSF[6]);
        storePayType = int.Parse(storeSF[7]);
        freeResetTime = int.Parse(storeSF[9]);
        // Invariant culture makes a value like "1.5" parse the same on every device locale.
        firstPurchaseBonus = float.Parse(storeSF[10], System.Globalization.CultureInfo.InvariantCulture);

        // The store id comes from column 12 or 11 depending on CGame.Instance.sMarket; any other
        // market falls back to column 0.
        int iStorIDIndex = 0;
        if(CGame.Instance.sMarket == "google")
        {
            iStorIDIndex = 12;
        }
        else if(CGame.Instance.sMarket == "onestore")
        {
            iStorIDIndex = 11;
        }
        storeID = storeSF[iStorIDIndex];

        // Pay type 4 hides the price and pay icon and shows the reset countdown.
        if (storePayType == 4)
        {
            UnityHelper.setActive(payLabel, false);
            StartCoroutine(this.updateFreeResetTime());
            UnityHelper.setActive(this.payTypeImage, false);
        }
        else
        {
            UnityHelper.setActive(resetRemainTimeLabel, false);
            UnityHelper.setActive(payLabel, true);
            UnityHelper.setActive(this.payTypeImage, true);

            // Types 1, 2 and 3 choose the pay icon; any other value leaves the image as it was.
            if (storePayType == 2) // cash
            {
                printPayTypeImage("icon/etc/icon_cash");
            }
            else if (storePayType == 1)
            {
                printPayTypeImage("icon/etc/icon_gamemoney");
            } 
            else if (storePayType == 3) //? 과금
            {
                printPayTypeImage("icon/etc/icon_currency_dollar");
            }
        }

        firstPurchaseBonusLabel.text = string.Empty;
    }

    /// <summary>
    /// Loops until Unity stops the coroutine, which happens when the object is deactivated or
    /// destroyed. Once the reset time has passed it shows table text 1001; otherwise it shows the
    /// remaining time.
    /// </summary>
    IEnumerator updateFreeResetTime()
    {
        UnityHelper.setActive(resetRemainTimeLabel, true);
        while (true)
        {
            long resetTime = GlobalSingleton<GameData>.instance.PlayerData.getStoreResetTime((StoreItemTypeSequence)storeItemType);

            if (TimeUtil.hasPassed(resetTime))
            {
                resetRemainTimeLabel.text = CGameTable.Instance.Get_text(1001);
            }
            else
            {
                resetRemainTimeLabel.text = string.Format("({0})", TimeUtil.GetRemainTimeStringWithColon(resetTime));
            }

            yield return new WaitForSeconds(1.0f);
        }

    }

    void printFreeResetTime()
    {

    }

    public void printItemImage(string imageName)
    {
        ImageHelper.setIconImage(this.itemImage, imageName);
       
    }

    public void printPayTypeImage(string imageName)
    {
        ImageHelper.setIconImage(this.payTypeImage, imageName);
    }

}
