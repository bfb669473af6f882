/*
 * Queues equipment for sale as a list of use indices and shows it through a SmartGrid, for which
 * the class itself is the data provider. addEquipItem and pressedItemBtn grow or shrink the queue,
 * each time refreshing the grid and the total price. pressedSellBtn removes each queued item from
 * the player data, credits its SellPrice in coin and empties the queue.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine;

public class HeroItemSellWindow : MonoBehaviour, SmartGrid.IDataProvider
{


	public TopBar		topbar;
	public ItemInfoWindow infoWindow;
	public GameObject heroDetailWindowObj;

	public Text price;

	public SmartGrid grid;
	public BasePopup popupNode;

	int SmartGrid.IDataProvider.count {
		get {
			return list.Count;
		}
	}


	/// <summary>
	/// Fills the grid cell at position idx, or leaves it untouched if the queued item no longer
	/// exists. Clicks on the cell come back through pressedItemBtn.
	/// </summary>
	void SmartGrid.IDataProvider.Set (int idx, GameObject obj)
	{
		long useIdx = list[idx];

		EquipItem item = GameData.instance.PlayerData.getItem_equip(useIdx);
		if(item == null)
		{
			print("no item");
			return;
		}

		HeroManagerItemBtn btn = obj.GetComponent<HeroManagerItemBtn>();
		btn.name = "HeroManagerItemBtn_" + idx;
		btn.UseIdx = useIdx;

		btn.printImage(item.IconImage);
		btn.printLevel(item.Level);
		btn.printCount(0);
		btn.printGrade(item.Grade);
		btn.printEnchantNum(item.EnchantNum);
		btn.transform.Find("emptyText").gameObject.SetActive(false);
		btn.callback =pressedItemBtn;
	}


	/// <summary>
	/// Use indices of queued items in insertion order. initItemSellWindow creates the list, so it
	/// must run before the grid or any other method reads it.
	/// </summary>
	private List<long> list;



	internal void initItemSellWindow(long useIdx)
	{
		print("ItemSellWindow initWindow");

		list = new List<long>();
		// A negative use index opens the window with an empty queue.
		if( useIdx >= 0) list.Add(useIdx);


		grid.SetData((SmartGrid.IDataProvider)this);
		refreshPrice();
	}
	public void pressedCloseBtn()
	{
		if(CGame.Instance.TimeDelay_is(0.3f)) return;

		heroDetailWindowObj.GetComponent<HeroDetailWindow>().pressedItemInfoCloseBtn();
		SoundManager.instance.PlaySound("eff_ui_botton_com");
	}



	public void pressedSellBtn()
	{
		if(CGame.Instance.TimeDelay_is(0.3f)) return;

		foreach (var useIdx in list)
		{
			var item = GameData.instance.PlayerData.getItem_equip(useIdx);
			// Items no longer found are skipped: neither removed nor paid for.
			if(item == null) continue;
			GameData.instance.PlayerData.subItem(useIdx, true);
			GameData.instance.PlayerData.addCoin(item.SellPrice, true);
			Debug.Log("sell item : " + useIdx + " " + item.ItemName);
		}
		list.Clear();
		grid.Refresh(true);
		topbar.updateTopBar();
		refreshPrice();
		infoWindow.resetItemInfoWindow();
	}


	/// <summary>
	/// Takes the clicked item off the queue, releases it from the info window's equip exception
	/// list and redraws the equipment tab.
	/// </summary>
	public void pressedItemBtn(HeroManagerItemBtn btn)
	{
		if(CGame.Instance.TimeDelay_is(0.3f)) return;
		print("ItemSellWindow pressedItemBtn");

		long useIdx = btn.UseIdx;
		list.Remove(useIdx);
		grid.Refresh(true);
		refreshPrice();

		infoWindow.subEquipExceptionItem(useIdx);
		infoWindow.showHaveEquipItems(true);


		SoundManager.instance.PlaySound("eff_ui_botton_com");
	}


	/// <summary>
	/// True when useIdx is in the queue.
	/// </summary>
	public bool isEquipExceptionItem(int useIdx)
	{

		foreach (int targetUseIdx in list)
		{
			if(useIdx == targetUseIdx)
			{
				return true;
			}
		}

		return false;
	}
	public void addEquipItem(long useIdx)
	{

		// There is no duplicate check, so a useIdx added twice appears twice and is counted twice
		// by refreshPrice.
		list.Add(useIdx);
		grid.Refresh(true);

		refreshPrice();
	}


	/// <summary>
	/// Sums SellPrice over the queued items that still exist. Example: items worth 120 and 80 show
	/// 200; an empty queue shows 0.
	/// </summary>
	private void refreshPrice()
	{
		int price = 0;
		foreach (var useIdx in list)
		{
			var item = GameData.instance.PlayerData.getItem_equip(useIdx);
			if(item == null) continue;
			price += item.SellPrice;
		}
		this.price.text = price.ToString();

	}




}
