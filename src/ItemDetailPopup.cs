/*
 * Shows one of the player's items, found by use index, in a popup. initEquipPopup or
 * initConsumablePopup must run first: they store the item's use index, item index and slot, and
 * choose which buttons show. Level-up, enchant and sell close the popup and hand off to
 * HeroDetailWindow. Equip and release change the current hero's equipment and report each changed
 * item through equipItemInfoToServer.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDetailPopup : MonoBehaviour {
	public GameObject	heroDetailObj;
	public GameObject	itemInfoWindowObj;
	public BasePopup	popupNode;
	public GameObject	heroItemWindowObj;
	public Image 		itemImage;
	public Text			nameLabel;
	public Text			kindLabel;
	public Button		equipBtn;
	public Button		releaseBtn;
	public Button       levelUpBtn;
	public Button       enchantBtn;
	public Button		okBtn;
	public Text			descLabel;

	/// <summary>
	/// Set by the init methods and read by the button handlers.
	/// </summary>
	string				itemIdx;
	long 				useIdx;
	int					slotType;

	public void initEquipPopup (bool isEquip, long useIdx) {
		this.useIdx = useIdx;
		EquipItem item = GlobalSingleton<GameData>.instance.PlayerData.getItem_equip (this.useIdx);
		this.itemIdx = item.ItemIdx;
		ImageHelper.setIconImage (itemImage, item.IconImage);
		nameLabel.text = item.ItemName;
		kindLabel.text = getItemKindToString(item.SlotType);
		kindLabel.gameObject.SetActive (true);
		this.slotType = item.SlotType;
		descLabel.text = item.Desc;

		levelUpBtn.gameObject.SetActive (true);
		enchantBtn.gameObject.SetActive (true);
		okBtn.gameObject.SetActive (false);

		// An equipped item offers release, any other item offers equip; exactly one of the two
		// shows.
		if (isEquip) {
			equipBtn.gameObject.SetActive (false);
			releaseBtn.gameObject.SetActive (true);
		}
		else {
			equipBtn.gameObject.SetActive (true);
			releaseBtn.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Consumables show only name and icon, with the description blanked and every action except OK
	/// hidden.
	/// </summary>
	public void initConsumablePopup (long useIdx) {
		this.useIdx = useIdx;
		ConsumableItem item = GlobalSingleton<GameData>.instance.PlayerData.getItem_consumable (this.useIdx);
		this.itemIdx = item.ItemIdx;

		ImageHelper.setIconImage (itemImage, item.IconImage);
		nameLabel.text = item.ItemName;
		// Hidden here; initEquipPopup shows it again.
		kindLabel.gameObject.SetActive (false);
		descLabel.text = string.Empty;
		
		equipBtn.gameObject.SetActive (false);
		releaseBtn.gameObject.SetActive (false);
		levelUpBtn.gameObject.SetActive (false);
		enchantBtn.gameObject.SetActive (false);
		okBtn.gameObject.SetActive (true);
	}

	/// <summary>
	/// Slot types 1 to 6 map to names, so 5 gives "Weapon"; any other value gives an empty string.
	/// </summary>
	public string getItemKindToString (int itemType) {
		string ret = string.Empty;
		switch (itemType) {
		case 1:		ret = "Ring"; break;
		case 2:		ret = "Necklace"; break;
		case 3:		ret = "Belt"; break;
		case 4:		ret = "Earring"; break;
		case 5:		ret = "Weapon"; break;
		case 6:		ret = "Wear"; break;
		}
		return ret;
	}


	public void pressedLevelUpBtn () {
		if (CGame.Instance.TimeDelay_is (0.3f)) {
			return;
		}
		Debug.Log ("pressedLevelUpBtn");
		popupNode.closePopup ();
		// Closes the popup before handing the stored use index to the detail window.
		heroDetailObj.GetComponent<HeroDetailWindow> ().showItemLevelUp (this.useIdx);
	}
	public void pressedSellBtn () {
		if (CGame.Instance.TimeDelay_is (0.3f)) {
			return;
		}
		Debug.Log ("pressedSellBtn");
		popupNode.closePopup ();
		// Sell passes -1 rather than the stored use index.
		heroDetailObj.GetComponent<HeroDetailWindow> ().showItemSell (-1);
	}
	public void pressedEnchantBtn () {
		if (CGame.Instance.TimeDelay_is (0.3f)) {
			return;
		}
		Debug.Log ("pressedEnchantBtn");
		popupNode.closePopup ();
		heroDetailObj.GetComponent<HeroDetailWindow> ().showItemEnchant (this.useIdx);
	}

	public void pressedEqupBtn () {
		if (CGame.Instance.TimeDelay_is (0.3f)) {
			return;
		}
		Debug.Log ("pressed equip btn");
		
		// 아이템을 등록한다
		EquipItem equip = GlobalSingleton<GameData>.instance.PlayerData.getItem_equip (this.useIdx);
		// The target hero is whichever one the detail window is showing.
		string heroIdx = heroDetailObj.GetComponent<HeroDetailWindow> ().HeroIdx;
		Hero hero = GlobalSingleton<GameData>.instance.PlayerData.getHero (heroIdx);
		EquipItem orgEquipItem = hero.getEquipItem(equip.SlotType);
		// A slot holds one item: the current one is released and reported first, then the new one
		// is equipped and reported. slotType was cached from the same item in initEquipPopup, so
		// both steps name one slot.
		if (orgEquipItem != null)
		{
			hero.itemRelease (orgEquipItem.SlotType);
			GlobalSingleton<GameData>.instance.PlayerData.equipItemInfoToServer(orgEquipItem);
		}
		hero.itemEquip (this.slotType, equip);
		GlobalSingleton<GameData>.instance.PlayerData.equipItemInfoToServer(equip);
		
		// ItemInfoWindow에서 체크되도록 처리해준다.
		itemInfoWindowObj.GetComponent<ItemInfoWindow> ().showHaveEquipItems (false);
		popupNode.closePopup ();
	}
	public void pressedReleaseBtn () {
		if (CGame.Instance.TimeDelay_is (0.3f)) {
			return;
		}
		Debug.Log ("pressed release btn");
		
		EquipItem equip = GlobalSingleton<GameData>.instance.PlayerData.getItem_equip (this.useIdx);
		string heroIdx = heroDetailObj.GetComponent<HeroDetailWindow> ().HeroIdx;
		Hero hero = GlobalSingleton<GameData>.instance.PlayerData.getHero (heroIdx);
		// Frees the slot cached in initEquipPopup and reports the released item.
		hero.itemRelease (this.slotType);
		GlobalSingleton<GameData>.instance.PlayerData.equipItemInfoToServer(equip);
		popupNode.closePopup ();
	}
	
	
	public void pressedCloseBtn () {
		if (CGame.Instance.TimeDelay_is (0.3f)) {
			// A tap within 0.3 seconds of the previous tap is dropped.
			return;
		}
		Debug.Log ("pressed close btn");
		
		popupNode.closePopup ();
	}
	public void pressedOkBtn () {
		if (CGame.Instance.TimeDelay_is (0.3f)) {
			return;
		}
		// OK only closes the popup, like the close button.
		popupNode.closePopup ();
	}
}
