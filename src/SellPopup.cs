/*
 * Sell popup for one equipment item: initSellPopup builds an item button under itemImageNode and
 * fills in the name, description and price labels. The count slider is fixed at 1, so the total
 * equals the single price. Selling adds that total as coin, removes the item, then refreshes the
 * top bar and the equipment window and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class SellPopup : MonoBehaviour {

	public TopBar topbar;
	public BasePopup popupNode;

	public EquipInfoWindow equipWindow;

	public GameObject itemSelectBtn_prefab;      //아이템버튼 프리팹
	public GameObject itemImageNode;            //아이템버튼 붙일 노드

	public Text itemNameLabel;
	public Text itemTotCountLabel;
	public Text itemDescLabel;

	public Slider countSlider;
	public Text selectCountLabel;

	public Text onePriceLabel;
	public Text totalPricLabel;

	HeroManagerItemSelectBtn sellItemBtn;

	/// <summary>
	/// itemOnePrice, sellCount and totPrice are set by initSellPopup and sliderValueChanged, and
	/// pressedSellBtn reads them.
	/// </summary>
	int itemOnePrice;
	int sellCount;
	int totPrice;

	

	public void initSellPopup(int useIdx)
	{

		// Makes a new button on each call after destroying the one made before.
		if (sellItemBtn != null) Destroy(sellItemBtn.gameObject);
		sellItemBtn = Instantiate<GameObject>(itemSelectBtn_prefab).GetComponent<HeroManagerItemSelectBtn>();


		EquipItem item = GlobalSingleton<GameData>.instance.PlayerData.getItem_equip(useIdx);

		sellItemBtn.UseIdx = item.UseIdx;                           //인덱스 전달
		sellItemBtn.ItemName = item.ItemName;                       //아이템이름 전달
		sellItemBtn.BasicAbility = item.BasicAbility;                 //아이템 기본옵션 전달
		sellItemBtn.BasicAbilityValue = item.BasicAbilityValue;     //아이템 기본옵션 수치 전달
		sellItemBtn.SlotIdx = item.SlotType;                        //장비슬롯 번호 전달


		sellItemBtn.printImage(item.IconImage);
		sellItemBtn.printLevel(item.Level);
		sellItemBtn.printGrade(item.Grade);
		sellItemBtn.printEnchantNum(item.EnchantNum);

		// The scale is reset right after reparenting so the button shows at its own size under the
		// node.
		UnityHelper.setParent( sellItemBtn.transform , itemImageNode.transform, true);                       //버튼의 부모를 초기화

		sellItemBtn.transform.localScale = new Vector3(1f, 1f, 1f);

		sellItemBtn.transform.Find("emptyText").gameObject.SetActive(false);


		itemNameLabel.text = sellItemBtn.ItemName;
		itemTotCountLabel.text = string.Empty;

		itemOnePrice = item.SellPrice;
		onePriceLabel.text = string.Empty + itemOnePrice;
		totalPricLabel.text = string.Empty + itemOnePrice;


		// Minimum and maximum are both 1, so the slider can only select one item and the total
		// price starts equal to the single price.
		countSlider.minValue = 1;
		countSlider.maxValue = 1;
		countSlider.value = countSlider.maxValue;

		selectCountLabel.text = countSlider.value.ToString();

		sellCount = (int)countSlider.value;
		totPrice = itemOnePrice * sellCount;

		itemDescLabel.text = item.Desc;

	}



	public void pressedSellBtn()       //판매 선택
	{

		if (CGame.Instance.TimeDelay_is(0.3f))
		{
			return;
		}

		Debug.Log("sell item : " + sellItemBtn.ItemName + "  " + sellCount + " 개");

		// The coin is credited from the stored totPrice, then the single item is removed, whatever
		// sellCount says.
		GlobalSingleton<GameData>.instance.PlayerData.addCoin(totPrice, true);

		GlobalSingleton<GameData>.instance.PlayerData.subItem(sellItemBtn.UseIdx, true);


		topbar.updateTopBar();
		equipWindow.refrashGrid();


		popupNode.closePopup();
	}

	public void pressedCloseBtn()      //닫기 선택
	{

		if (CGame.Instance.TimeDelay_is(0.3f))
		{
			return;
		}

		popupNode.closePopup();
	}

	/// <summary>
	/// Keeps the count label, totPrice and sellCount in step with the slider, truncating its value
	/// to an int; for example, value 1 with price 300 gives 300.
	/// </summary>
	public void sliderValueChanged()
	{
		selectCountLabel.text = ((int)countSlider.value).ToString();
		totPrice = itemOnePrice * (int)countSlider.value;

		totalPricLabel.text = string.Empty + totPrice;

		sellCount = (int)countSlider.value;

	}


}
