/*
 * Drives one hero button in the deck editor, shown either as a compact icon or as a full deck
 * card. initDeckHeroBtn must run first to set heroIdx and fill the labels and stars. changeImage
 * then picks the mode, loading the portrait named at index 4 or index 3 of the hero's
 * HeroInfoSequence_dic row. A press moves the hero between the hero grid and the first empty deck
 * slot through DeckWindow. Pressing down in icon mode registers the button as DeckWindow's drag
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DeckHeroBtn : MonoBehaviour, IPointerDownHandler
{
	private DeckWindow deckWindow = null;

	public GameObject starImage_prefab;
	public Image heroImage;
    public Image docheroImage;
    public Image imageFrame;
	public GameObject starGridObj;
	public GameObject iconStarGridObj;
	public Text nameLabel;
	public Text levelLabel;
	public Text iconLevelLabel;
	public Text jobLabel;
	public GameObject imageNode;

	private string heroIdx;
	private bool isDeckIn;
	private int slotIdx;
	private bool isIcon;

	public string HeroIdx{
		get { return heroIdx; }
		set { heroIdx = value; }
	}
	public bool IsDeckIn{
		get { return isDeckIn; }
		set { isDeckIn = value; }
	}
	public int SlotIdx{
		get { return slotIdx; }
		set { slotIdx = value; }
	}
	public bool IsIcon{
		get { return isIcon; }
		set { isIcon = value; }
	}


	// Use this for initialization
	void Start () {
		// DeckWindow is found by object name, so a scene with no object called DeckWindow gives a
		// NullReferenceException here.
		deckWindow = GameObject.Find("DeckWindow").GetComponent<DeckWindow>();
	}
	

	/// init info of this btn
	public void initDeckHeroBtn(string idx){
		heroIdx = idx;

        var hero = GlobalSingleton<GameData>.instance.PlayerData.getHero(heroIdx);
		nameLabel.text = hero.HeroName;
        levelLabel.text = "Lv " + hero.Level;
        iconLevelLabel.text = "Lv " + hero.Level;
        jobLabel.text = GlobalSingleton<Common>.instance.attrTypeToString(hero.Attr);

        // One star prefab per point of hero.Star is added to iconStarGridObj, and nothing is
        // cleared first, so calling this twice doubles the stars.
        for (int i = 0; i < hero.Star; i++)
        {
            GameObject starImage_obj = Instantiate(starImage_prefab);
            UnityHelper.setParent (starImage_obj.transform, iconStarGridObj.transform, true);

            starImage_obj.transform.localScale = new Vector3 (1f, 1f, 1f);
        }
	}

	public void changeImage(bool isIcon){
		this.isIcon = isIcon;

        List<string> line = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, heroIdx);

        string imgName;

		if(isIcon == true){
            imgName = line[4];
			// set values
			imageFrame.gameObject.SetActive(true);
			iconStarGridObj.SetActive(true);
			iconLevelLabel.gameObject.SetActive(true);

			starGridObj.SetActive(false);
			nameLabel.gameObject.SetActive(false);
			levelLabel.gameObject.SetActive(false);
			jobLabel.gameObject.SetActive(false);
			// isDeckIn follows the mode, so pressedSelf treats icon buttons as outside the deck
			// and card buttons as inside it.
			isDeckIn = false;

			// reset images
			heroImage.gameObject.SetActive(true);
            ImageHelper.setIconImage(heroImage, imgName);

            docheroImage.gameObject.SetActive(false);
			imageNode.SetActive(false);
		}else{
            imgName = line[3];
			// set values
			imageFrame.gameObject.SetActive(false);
			iconStarGridObj.SetActive(false);
			iconLevelLabel.gameObject.SetActive(false);

			starGridObj.SetActive(true);
			nameLabel.gameObject.SetActive(true);
			levelLabel.gameObject.SetActive(true);
			jobLabel.gameObject.SetActive(true);
			isDeckIn = true;

			// reset images
			heroImage.gameObject.SetActive(false);
			docheroImage.gameObject.SetActive(false);
			imageNode.SetActive(true);

			// heroIdx must parse as an int here, or int.Parse throws a FormatException.
			changeHeroImage_(int.Parse(heroIdx));
		}
	}

	/// <summary>
	/// name = imgName
	/// </summary>
	public void changeHeroImage(string imgName){
		// Only the first child is removed. It is detached before Destroy because Destroy waits
		// until the end of the frame, and the old image would otherwise stay beside the new one
		// until then.
		if(imageNode.transform.childCount > 0){
			GameObject curImg = imageNode.transform.GetChild(0).gameObject;
			UnityHelper.setParent(curImg.transform, null, true);
			Destroy(curImg);
		}
        CGame.Instance.HeroImage_set(imgName, imageNode);
	}

	/// <summary>
	/// name = HeroSequenceName
	/// </summary>
	public void changeHeroImage_(int idx){
        List<string> line = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, idx.ToString());
        changeHeroImage (line[3]);
	}

	public void pressedSelf(){
		Debug.Log("pressed self btn.................");
		GameObject deckWindow_obj = GameObject.Find("DeckWindow");
		DeckWindow deckWindow = deckWindow_obj.GetComponent<DeckWindow>();

        if (isDeckIn == true)
        {
            deckWindow.moveToHeroGrid(this.gameObject);
        }
        else
        {
			int selDeck = GlobalSingleton<GameData>.instance.PlayerData.SelectedDeck;
			// Slots 0 to 3 are scanned and the hero goes into the first empty one. When all four
			// are filled nothing moves, but resetDeckWindow still runs.
			for(int i=0; i<4; i++){
				if( GlobalSingleton<GameData>.instance.PlayerData.Deck_is_empty(selDeck, i) ){
					deckWindow.moveToSlotGrid(i, this.gameObject);
					break;
				}
			}
        }
		deckWindow_obj.GetComponent<DeckWindow>().resetDeckWindow();

		SoundManager.instance.PlaySound("eff_ui_botton_com");
	}

	public void OnPointerDown(PointerEventData eventData){
		if(isIcon){
			deckWindow.dragObject = gameObject;
		}
	}

	public static bool IsDraggable = false;
    public static GameObject dragObject;
}
