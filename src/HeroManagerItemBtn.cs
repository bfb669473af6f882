/*
 * Item slot button: the print methods store a value and update its label or star grid, while the
 * plain property setters only store it. A click passes this button to whatever callback is
 * assigned at that moment.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroManagerItemBtn : DefaultButton {
	public Text 		levelLabel;
	public Text			enchantNumLabel;
	public Text			countLabel;
	public StarGrid		starGrid;
	public string		itemIdx;

	long useIdx;
	public long UseIdx
	{
		get { return useIdx; }
		set { useIdx = value; }
	}


	int level;
	public int Level
	{
		get { return level;  }
		set { level = value; }
	}

    int grade;
    public int Grade
    {
        get { return grade;  }
        set { grade = value; }
    }
	
	int enchantNum;
	public int EnchantNum
	{
		get { return enchantNum; }
		set { enchantNum = value; }
	}

	string itemName;
	public string ItemName {
		get { return itemName; }
		set { itemName = value; }
	}

	public Image	mark;

	public System.Action<HeroManagerItemBtn> callback;

    void Awake()
    {
        // The lambda reads callback at click time, so it may be assigned after Awake; a null
        // callback makes the click do nothing.
        gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (callback != null)
                callback(this);
        });
    }

    int slotIdx;
	public int SlotIdx
	{
		get { return slotIdx; }
		set { slotIdx = value; }
	}

	public int	BasicAbility;
	public float BasicAbilityValue;

	public void printEnchantNum (int iEnchant)
	{
		enchantNum = iEnchant;
		// Example: 3 shows "+ 3"; zero or a negative value clears the label.
		if (enchantNum > 0)
		{
            enchantNumLabel.text = "+ " + enchantNum;
		}
		else
		{
			enchantNumLabel.text = string.Empty;
		}
	}
    public void printGrade(int iGrade)
    {
        grade = iGrade;
        // Grade 4 shows the star grid set to 4; zero or below hides the grid.
        if (iGrade > 0)
        {
            UnityHelper.setActive(starGrid, true);
            starGrid.Set(iGrade);
        }
        else
        {
            UnityHelper.setActive(starGrid, false);
        }
    }

    public void printLevel(int _level)
	{
        level = _level;
        if (level > 0)
        {
            levelLabel.text = "Lv " + level;
        }
        else
        {
            levelLabel.text = string.Empty;
        }
	}

	public void printCount (int _val)
	{
		// Only exactly zero clears the label: 12 shows "x12", and a negative count keeps its sign,
		// as "x-1".
		if (_val == 0)
			countLabel.text = string.Empty;
		else
			countLabel.text = string.Format ("x{0}", _val);
	}

    /// <summary>
    /// The mark image is shared with showEquipMark, so whichever is called last decides what it
    /// shows; types 1 and 2 pick stone icons, any other value the mark_no icon.
    /// </summary>
    public void markItem (int itemStonType) {
        mark.gameObject.SetActive(true);
        if (itemStonType == 1) {
            ImageHelper.setIconImage(mark, "icon/etc/mark_EnchantStone");
        }
		else if (itemStonType == 2) {
            ImageHelper.setIconImage(mark, "icon/etc/mark_LuckStone");
        }
		else {
            ImageHelper.setIconImage(mark, "icon/etc/mark_no");
        }
    }

	public void showEquipMark(bool isShow) {
		if (isShow) {
			mark.gameObject.SetActive(true);
			ImageHelper.setIconImage(mark, "icon/etc/icon_equip_01");
		}
		else {
			mark.gameObject.SetActive(false);
		}
	}
}
