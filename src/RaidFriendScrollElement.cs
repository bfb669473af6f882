using UnityEngine;
using UnityEngine.UI; // Needed when using UI stuff

/// <summary>
/// One row of the friend list: name, level, icon and four hero slots.
/// </summary>
public class RaidFriendScrollElement : MonoBehaviour {
	public Button buttonComponent; // Name of the button	
	public Image icon_image;
	public UnityEngine.UI.Text name_text;
	public UnityEngine.UI.Text level_text;
	
	public GameObject slot1;
	public GameObject slot2;
	public GameObject slot3;
	public GameObject slot4;
	public GameObject HeroBtn_prefab;
	
	public Button get_button;
	private RaidFriendScrollItem item; // The Object this Item holds with options on it
	private RaidFriendScrollList scrollList; // Our ScrollList with all the reference functions we need
	// Use this for initialization
	void Start () 
	{
		buttonComponent.onClick.AddListener(HandleClick);
		get_button.onClick.AddListener(onClick_get_button);
	}
	
	// Function called by our ScrolListHandler when we will set a Button in the Scroll Lest
	public void Setup(RaidFriendScrollItem currentItem, RaidFriendScrollList currentScrollList)
	{
		item = currentItem; // Setup our item
		scrollList = currentScrollList; // Setup the ScrollList
		
		name_text.text = item.nicknmame;
		level_text.text = "Lv."+item.level_cur;
		
		// 아이콘 이미지.
		CGame.Instance.IconImage_set(icon_image, item.iconIdx);
		
		// 영웅 추가
		HeroManagerHeroBtn hero_btn1 = GameObject.Instantiate(HeroBtn_prefab).GetComponent<HeroManagerHeroBtn>();
		UnityHelper.setParent(hero_btn1.transform, slot1.transform, true);
		hero_btn1.transform.localScale = new Vector3(1f,1f,1f);
		
		// heroIdx 0 marks an empty slot: the button is still created, but is left blank.
		if(item.kHeroInfo1.heroIdx!=0)
		{
			Hero kHero = GlobalSingleton<GameData>.instance.PlayerData.HeroCreate(item.kHeroInfo1);
			hero_btn1.printHeroImage(kHero.IconImage);
			hero_btn1.printLevel(kHero.Level);
			hero_btn1.printStar(kHero.Star);
		}		
		
		// 영웅 추가
		HeroManagerHeroBtn hero_btn2 = GameObject.Instantiate(HeroBtn_prefab).GetComponent<HeroManagerHeroBtn>();
		UnityHelper.setParent(hero_btn2.transform, slot2.transform, true);
		hero_btn2.transform.localScale = new Vector3(1f,1f,1f);
		
		if(item.kHeroInfo2.heroIdx!=0)
		{
			Hero kHero = GlobalSingleton<GameData>.instance.PlayerData.HeroCreate(item.kHeroInfo2);
			hero_btn2.printHeroImage(kHero.IconImage);
			hero_btn2.printLevel(kHero.Level);
			hero_btn2.printStar(kHero.Star);
		}		
		
		// 영웅 추가
		HeroManagerHeroBtn hero_btn3 = GameObject.Instantiate(HeroBtn_prefab).GetComponent<HeroManagerHeroBtn>();
		UnityHelper.setParent(hero_btn3.transform, slot3.transform, true);
		hero_btn3.transform.localScale = new Vector3(1f,1f,1f);
		
		if(item.kHeroInfo3.heroIdx!=0)
		{
			Hero kHero = GlobalSingleton<GameData>.instance.PlayerData.HeroCreate(item.kHeroInfo3);
			hero_btn3.printHeroImage(kHero.IconImage);
			hero_btn3.printLevel(kHero.Level);
			hero_btn3.printStar(kHero.Star);
		}		
		
		// 영웅 추가
		HeroManagerHeroBtn hero_btn4 = GameObject.Instantiate(HeroBtn_prefab).GetComponent<HeroManagerHeroBtn>();
		UnityHelper.setParent(hero_btn4.transform, slot4.transform, true);
		hero_btn4.transform.localScale = new Vector3(1f,1f,1f);
		
		if(item.kHeroInfo4.heroIdx!=0)
		{
			Hero kHero = GlobalSingleton<GameData>.instance.PlayerData.HeroCreate(item.kHeroInfo4);
			hero_btn4.printHeroImage(kHero.IconImage);
			hero_btn4.printLevel(kHero.Level);
			hero_btn4.printStar(kHero.Star);
		}		
	}
	
	// Function called when the Button in the Contact Element is clicked
	public void HandleClick()
	{
	}
	
	public void onClick_get_button()
	{
		// Passes the row's uid to the list's callback with the "get" order, which the friend
		// window treats as choosing this helper.
		scrollList.OnEventCallback(item.uid, "get");
	}
}
