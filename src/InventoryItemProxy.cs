/*
 * Draws one slot's visuals: icon, level, enchant, count, grade stars, a corner mark and a
 * selection highlight. The numeric printers write text only for positive values and clear the
 * label otherwise. markItem and showEquipMark share the mark image, so whichever runs last decides
 * what it shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryItemProxy : MonoBehaviour
{
    public Image image;
    public Text levelLabel;
    public Text enchantNumLabel;
    public Text countLabel;
    public Image mark;
    public GameObject selectImageObj;
    public StarGrid star;

    public void printGrade(int grade)
    {
        star.Set(grade);
    }

    /// <summary>
    /// E.g. 3 gives "+ 3", while 0 or a negative value clears the label.
    /// </summary>
    public void printEnchantNum(int iEnchant)
    {
        if (iEnchant > 0)
        {
            enchantNumLabel.text = "+ " + iEnchant;
        }
        else
        {
            enchantNumLabel.text = "";
        }
    }

    public void printLevel(int iLevel)
    {
        if (iLevel > 0)
        {
            levelLabel.text = "Lv " + iLevel;
        }
        else
        {
            levelLabel.text = "";
        }
    }

    public void printCount(int count)
    {
        if (count > 0)
        {
            countLabel.text = "" + count;
        }
        else
        {
            countLabel.text = "";
        }

    }

    /// <summary>
    /// 1 and 2 pick stone marks. Any other value, including 0, shows the no-mark icon, and the mark
    /// stays visible.
    /// </summary>
    public void markItem(int itemStonType)
    {
        mark.gameObject.SetActive(true);
        if (itemStonType == 1)
        {
            ImageHelper.setIconImage(mark, "icon/etc/mark_EnchantStone");
        }
        else if (itemStonType == 2)
        {
            ImageHelper.setIconImage(mark, "icon/etc/mark_LuckStone");
        }
        else
        {
            ImageHelper.setIconImage(mark, "icon/etc/mark_no");
        }
    }

    public void showEquipMark(bool isShow)
    {
        if (isShow)
        {
            mark.gameObject.SetActive(true);
            ImageHelper.setIconImage(mark, "icon/etc/icon_equip_01");
        }
        else
        {
            mark.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// One overload loads a resource path through ImageHelper; the other assigns a sprite directly.
    /// </summary>
    internal void printImage(string iconImage)
    {
        ImageHelper.setIconImage(image, iconImage);
    }

    internal void printImage(Sprite sprite)
    {
        image.sprite = sprite;
    }

    internal void setSelected(bool selected)
    {
        selectImageObj.SetActive(selected);
    }
}
