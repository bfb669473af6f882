/*
 * Draws one cell of the hero list, either locked or showing a hero's name, level, attribute, icon,
 * star icons and soul-stone gauge. initSlot switches the cell to its unlocked state and calls
 * refreshSlot. refreshSlot reads ownership and soul stones from PlayerData: an owned hero is
 * loaded directly, and an unowned one is built as a temporary Hero. Clicks are forwarded through
 * callback with the hero index, but they are ignored while the locked object is active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroListSlot : MonoBehaviour
{
	public GameObject unlocked;
	public GameObject locked;
	public GameObject starImage_prefab;
	public Image imageNode;
	public GameObject selected;

	public GameObject starGridObj;

	public Text nameLabel;
	public Text levelLabel;
	public Text jobLabel;
	public BaseProgress soulStoneGage;

	string heroIdx;
	public string HeroIdx { get{ return heroIdx; } set{ heroIdx = value; } }
	int targetSoulStone;
	int curSoulStone;
	public int TargetSoulStone{ get{ return targetSoulStone; } }
	public int CurSoulStone{ get{ return curSoulStone; } }

	public System.Action<string> callback;

	private void Awake()
	{
		GetComponent<Button>().onClick.AddListener(()=>{
			if (locked.activeSelf) {
				return;
			}
			// callback must be assigned before the first click, as HeroList.Set does.
			callback.Invoke(heroIdx);
		});
	}

	internal void setSelected(bool v)
	{
		selected.SetActive(v);
	}

	public void setLocked()
	{
		unlocked.SetActive(false);
		locked.SetActive(true);
	}

    public void initSlot(string heroIdx)
    {
		unlocked.SetActive(true);
		locked.SetActive(false);

		this.gameObject.name = "HeroListSlot_" + heroIdx;

		this.heroIdx = heroIdx;

		// PlayerData에 받은 hero 값을 넣어주자.
		refreshSlot();
    }

	public void refreshSlot()
	{
		resetStarGrid();

		bool isHeroHaving = GlobalSingleton<GameData>.instance.PlayerData.isHaveHero(heroIdx);

		Hero hero = null;
		if(isHeroHaving)
		{
			hero = GlobalSingleton<GameData>.instance.PlayerData.getHero(heroIdx);
			int maxStar = (int)CGameTable.Instance.Get_system_value(1007);
			// Below the star cap (system value 1007), the gauge shows soul stones held against the
			// cost of the next star. For example, holding 4 with a cost of 10 gives 0.4 and the
			// label "4 / 10"; the ratio is clamped to 1.
			if(hero.Star < maxStar)
			{
				targetSoulStone = GlobalSingleton<GameData>.instance.needSoulStoneForStartup(hero.Star + 1);
				curSoulStone = GlobalSingleton<GameData>.instance.PlayerData.Soulstone;

				float rate = 0.0f;
					
				if (curSoulStone > 0)
				{
					rate = (float)curSoulStone / (float)targetSoulStone;
					if (rate > 1.0f)
						rate = 1.0f;
				}

				soulStoneGage.setProgressPercent(rate);
				soulStoneGage.setProgressLabel(curSoulStone.ToString() + " / " + targetSoulStone.ToString());
			}
			else
			{
				soulStoneGage.setProgressPercent(1.0f);
				soulStoneGage.setProgressLabel("MAX");
			}
		}
		else
		{
			// An unowned hero is built through initHero(heroIdx, 0, 1) only so its name, level,
			// attribute and stars can be displayed.
			hero = new Hero();
			hero.initHero(heroIdx, 0, 1);
			targetSoulStone = 0;
			// Sums the costs for stars 1 up to the hero's star count; for 2 stars this is cost(1)
			// + cost(2).
			for (int i = 0; i < hero.Star; i++)
			{
				targetSoulStone += GlobalSingleton<GameData>.instance.needSoulStoneForStartup(i + 1);
			}

			curSoulStone = GlobalSingleton<GameData>.instance.PlayerData.Soulstone;

			float rate = 0.0f;
				
			if (curSoulStone > 0)
			{
				rate = (float)curSoulStone / (float)targetSoulStone;
				if (rate > 1.0f)
					rate = 1.0f;
			}
		}

		nameLabel.text = hero.HeroName;
		levelLabel.text = "Lv " + hero.Level;		
		jobLabel.text = GlobalSingleton<Common>.instance.attrTypeToString(hero.Attr);
		
		// HeroIdx must be a numeric string, because it goes through int.Parse.
		changeHeroImage(int.Parse(hero.HeroIdx));

		// Adds one star icon per star.
		for (int i = 0; i < hero.Star; i++)
		{
			var obj = Instantiate(starImage_prefab);
			UnityHelper.setParent(obj.transform, starGridObj.transform);
			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
	}

	public void resetStarGrid()
	{
		foreach (Transform child in starGridObj.transform)
		{
			// Destroy is deferred, so old stars disappear at the end of the frame while the new
			// ones are already added.
			Destroy(child.gameObject);		
		}
	}

	public void changeHeroImage(int idx)
	{
		List<string> data = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, idx.ToString());
		// Column 4 of the hero info row holds the icon used for the list cell.
		ImageHelper.setIconImage(imageNode, data[4]);
	}
}
