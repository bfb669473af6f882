/*
 * Plain data holder for an item: identifiers, name, base type, icon, description, level, level-up
 * experience, enchant count and grade, each exposed through a property.
 */
using UnityEngine;

public class BaseItem
{
    protected long useIdx;
    protected string itemIdx;
    protected string itemName;
    protected int itemBaseType;
    protected string iconImage;
    protected string desc;
    protected int level;
    protected int levelUpExp;
    protected int enchantNum;
	protected int grade;

    public BaseItem()
    {
    }

    /// <summary>
    /// UseIdx is a long while ItemIdx is a string; the two are separate keys, each with its own
    /// setter.
    /// </summary>
    public long UseIdx
    {
        get { return useIdx; }
        set { useIdx = value; }
    }

    public string ItemIdx
    {
        get { return itemIdx; }
        set { itemIdx = value; }
    }

    public string ItemName
    {
        get { return itemName; }
        set { itemName = value; }
    }
    
    public int ItemBaseType
    {
        get { return itemBaseType; }
        set { itemBaseType = value; }
    }


    /// <summary>
    /// IconImage and Desc have no setters, so only subclasses can fill them, through the protected
    /// fields.
    /// </summary>
    public string IconImage
    {
        get { return iconImage; }
    }

    public string Desc
    {
        get { return desc; }
    }

    public int Level
    {
        get { return level; }
        set { level = value; }
    }

    public int LevelUpExp
    {
        get { return levelUpExp; }
        set{ levelUpExp = value; }
    }

    public int EnchantNum
    {
        get { return enchantNum; }
        set { enchantNum = value; }
    }

	public int Grade
	{
		get { return grade; }
		set { grade = value; }
	}
}
