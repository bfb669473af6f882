/*
 * Fills a hero's info panel and handles its level-up, star-up and open buttons. initHeroBaseInfo
 * redraws everything from a Hero: name, attribute, job, level, one star prefab per star, the
 * experience gauge, the soul-stone gauge and the button states. pressedStarUpBtn checks the star
 * cap and the soul-stone count, then asks for confirmation before HeroGradeUp applies the upgrade.
 * HeroGradeUp sets starScaleAni, so the next Update redraws the panel and animates the newest
 * star.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class HeroBaseInfo : MonoBehaviour {

	public HeroDetailWindow heroDetailWindow;

	public GameObject starImage_prefab;
	
	public Text nameLabel;
	
	public Text attrLabel;
	public Image attr_image;
	
	public Text job_lable;
	public Image job_image;

	public Text levelLabel;
    public GameObject starGrid;

    public Button openBtn;
    public Button starUpBtn;
    public Button levelUpBtn;

    public BaseProgress levelGage;
    public BaseProgress starGage;

	public bool starScaleAni = false;
	public float starScaleAniFrom = 5f;
	public float starScaleAniDuration = 1.3f;
	public iTween.EaseType starScaleAniEaseType = iTween.EaseType.easeOutCirc;

	/// <summary>
	/// Last hero passed to initHeroBaseInfo; the button handlers and the Update redraw act on it,
	/// so it must be set before any of them runs.
	/// </summary>
	private Hero selectHero;
    private bool bStarup = false;
	/// <summary>
	/// While starScaleAni is set, the whole panel is rebuilt from selectHero each frame; the star
	/// loop clears the flag once it animates the last star, so a hero with stars is redrawn only
	/// once.
	/// </summary>
	void Update()
	{
		if (starScaleAni)
		{
			initHeroBaseInfo(selectHero);
		}
	}

    public void initHeroBaseInfo(Hero hero)
    {
		selectHero = hero;
		
        nameLabel.text = hero.HeroName;
        attrLabel.text = GlobalSingleton<Common>.instance.attrTypeToString(hero.Attr);
        CGame.Instance.GameObject_set_image(attr_image.gameObject, GlobalSingleton<Common>.instance.attrTypeToImageName(hero.Attr));
        job_lable.text = GlobalSingleton<Common>.instance.jobTypeToString(hero.JobType);
        CGame.Instance.GameObject_set_image(job_image.gameObject, GlobalSingleton<Common>.instance.jobTypeToImageName(hero.JobType));

        this.levelLabel.text = "Lv. " + hero.Level;
        // Old stars are removed first, so each redraw holds exactly hero.Star star images.
        resetStarGrid();
        for (int i = 0; i < hero.Star; i++)
        {
            GameObject imgObj = Instantiate(starImage_prefab) as GameObject;
            UnityHelper.setParent(imgObj.transform, starGrid.transform);
            imgObj.transform.localPosition = Vector3.zero;
            imgObj.transform.localScale = new Vector3(1,1,1);

            // Only the highest star grows in from starScaleAniFrom times its size, for example
            // from 5x down to 1x over 1.3 seconds.
            if(starScaleAni && i == hero.Star-1)
            {
                iTween.ScaleFrom(
                    imgObj,
                    iTween.Hash(
                        "scale",
                        Vector3.one * starScaleAniFrom,
                        "time",
                        starScaleAniDuration,
                        "easetype",
                        starScaleAniEaseType.ToString()
                    )
                );

                starScaleAni = false;
            }
        }

        // With Exp at 0 or below, the bar stays empty and no division is done; for example Exp 30
        // and TargetExp 120 give 0.25 and the label "30/120".
        float levelProgress = 0f;
        if (hero.Exp > 0)
        {
            levelProgress = (float)hero.Exp / (float)hero.TargetExp;
        }
        levelGage.setProgressPercent(levelProgress);
        string levelLabel = hero.Exp + "/" + hero.TargetExp;
        levelGage.setProgressLabel(levelLabel);

		// star gage
        int gTableMaxStarGrade = (int)CGameTable.Instance.Get_system_value(1007); // 영웅 최대등급
        if (hero.Star < gTableMaxStarGrade)
        {
            // The cost is for the next star, Star + 1, so the gauge shows progress toward the next
            // upgrade and not the one already owned.
            int needSoulStone = GlobalSingleton<GameData>.instance.needSoulStoneForStartup(hero.Star + 1);
            int hasSoulStone = GlobalSingleton<GameData>.instance.PlayerData.Soulstone;
            float starProgress = 0.0f;
            if (hasSoulStone > 0)
            {
                starProgress = (float)hasSoulStone / (float)needSoulStone;
            }
            // For example, 15 stones against a need of 10 gives 1.5, which is drawn as a full bar
            // while the label still reads "15 / 10".
            if (starProgress > 1)
            {
                starProgress = 1; // 소울스톤이 넘치면 게이지 full로 처리하자
            }
            starGage.setProgressPercent(starProgress);
            starGage.setProgressLabel(hasSoulStone + " / " + needSoulStone);
        }
        else // 맥스 등급이면 full로 처리하기
        {
            starGage.setProgressPercent(1);
            starGage.setProgressLabel("MAX");
        }
        
        // An owned hero shows the star-up button and can level up; any other hero shows only the
        // open button, with level-up disabled.
        bool isUnlocked = GlobalSingleton<GameData>.instance.PlayerData.isHaveHero(hero.HeroIdx);

		starUpBtn.gameObject.SetActive(isUnlocked);
		openBtn.gameObject.SetActive(!isUnlocked);
        levelUpBtn.interactable = isUnlocked;
    }

    public void resetStarGrid()
    {
        List<GameObject> deleteObjList = new List<GameObject>();
        // Children are gathered into a list before destruction so that the transform's child
        // collection does not change while it is being enumerated.
        foreach (Transform child in starGrid.transform) {
            deleteObjList.Add(child.gameObject);
        }
        foreach (GameObject go in deleteObjList)
        {
            // DestroyImmediate empties the grid within the same frame, so the stars instantiated
            // right after this call are the only children.
            DestroyImmediate(go);
        }
        
    }

    public void pressedHeroLevelUpBtn()
    {
        print("pressedHeroLevelUpBtn");
        // A true result from TimeDelay_is drops the press, and the same check guards the other
        // buttons with 0.3 or 0.4 second values.
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;
        SoundManager.instance.PlaySound("eff_ui_botton_com");
        heroDetailWindow.showHeroLevelUp(selectHero.HeroIdx);
    }

    public void pressedStarUpBtn()
    {
        print("pressedStarUpBtn");
        SoundManager.instance.PlaySound("eff_ui_botton_com");
        // The press is ignored while bStarup marks an upgrade in progress.
        if (bStarup == true)
            return;

        int gTableMaxStarGrade = (int)CGameTable.Instance.Get_system_value(1007); // 영웅 최대등급
        if (selectHero.Star >= gTableMaxStarGrade) // 승급 가능한 최대 성급
        {
            System.Action<String> onEndFunc = null;
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2016), onEndFunc);
            return;
        }
        
        int hasSoulStone = GlobalSingleton<GameData>.instance.PlayerData.Soulstone;
        int needSoulStone = GlobalSingleton<GameData>.instance.needSoulStoneForStartup(selectHero.Star + 1);
		if (hasSoulStone < needSoulStone)
        {
            System.Action<String> onEndFunc = null;
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2017) + " Need: " + needSoulStone, onEndFunc);
            return;
        }

        // needSoulStone is captured now, so the amount subtracted after a "yes" is the cost
        // computed at press time.
        System.Action<string> task = (string rt) =>
        {
            if (rt == "yes") // 승급 팝업창에서 승급 확인 시 실행
            {
                HeroGradeUp(needSoulStone);
            }
        };
        CGame.Instance.Window_yesno("Notice", CGameTable.Instance.Get_text(2127), task);
    }

	/// <summary>
	/// Runs only after the player confirms and after the cap and stone checks in pressedStarUpBtn.
	/// </summary>
	private void HeroGradeUp(int needSoulStone)
	{
		bStarup = true; // 버그방지

		// The star is raised before heroInfoToServer, so the sent hero info already carries the
		// new grade, and the stone cost is subtracted afterward.
		selectHero.starGradeUp();
		print("승급 success");
		GlobalSingleton<GameData>.instance.PlayerData.heroInfoToServer(selectHero);
		GlobalSingleton<GameData>.instance.PlayerData.subSoulStone(needSoulStone, true);
		
		GlobalSingleton<GameData>.instance.PlayerData.Achieve_add_hero_promote(int.Parse(selectHero.HeroIdx));
		if (CQuest.Instance.QuestCheck(1007))
		{
			System.Action<string> task = (string rtn) =>
			{
				if (rtn == "0")
				{
					// 로비 화면으로 이동
					LoadingGirl.instance.changeScene("scLobby");
				}
			};
			CGame.Instance.Quest_ok(string.Empty, task);
		}
		bStarup = false;

		// Makes the next Update call initHeroBaseInfo, which redraws the stars and animates the
		// new one.
		starScaleAni = true;
		
        // Requires a HeroViewWindow component on this same GameObject.
        GetComponent<HeroViewWindow>().initSubInfo(selectHero);
        GetComponent<HeroViewWindow>().levelUpEff.Show(()=>{});
		TopBar.instance.updateTopBar();
	}

    public void pressedOpenBtn()
    {
        Debug.Log("pressed open button...");
        if (CGame.Instance.TimeDelay_is(0.4f))
            return;

        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }

}
