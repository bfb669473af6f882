/*
 * Runs a deck-building window with four hero slots and a scroll list of owned heroes that are not
 * in the deck. Heroes move between the two through scroll taps, drag targets and release buttons,
 * and each move updates the player data in GameData. resetDeckWindow rebuilds both views from that
 * data, so deck edits, preset switches and sort changes call it afterwards. The sort order comes
 * from a dropdown whose option index is cast straight to SortMethod. Slot buttons are DeckHeroBtn
 * instances made from a prefab and placed under each DeckSlot's attachNode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DeckWindow : MonoBehaviour
{
    public GameObject slotGridObj;
    public GameObject heroGridObj;
    public GameObject deckHeroBtn_prefab;
    public HeroScrollList kHeroScrollList;
    public GridLayoutGroup presetGrid;

    public GameObject dragObject;
    private Vector3 startPosition;
    private bool isDirCheck = false;

    private Transform startParent = null;

    public Button close_button;
    public Dropdown sortDropdown;

    /// <summary>
    /// Member order must match the dropdown option order, because onSortChanged casts the option
    /// index straight to this enum: index 0 is Grade and index 3 is Attr.
    /// </summary>
    public enum SortMethod
    {
        Grade,
        Level,
        Name,
        Attr,
    }
    private SortMethod sortMethod;

    public Text m_btn_text_title = null;
    public Text m_btn_text_deck1 = null;
    public Text m_btn_text_deck2 = null;
    public Text m_btn_text_deck3 = null;

    void Awake()
    {
        m_btn_text_title.text = CGameTable.Instance.Get_text(1007);
        m_btn_text_deck1.text = CGameTable.Instance.Get_text(2077);
        m_btn_text_deck2.text = CGameTable.Instance.Get_text(2078);
        m_btn_text_deck3.text = CGameTable.Instance.Get_text(2079);

        close_button.onClick.AddListener(OnClick_close);

        // The four options[] writes assume the dropdown already has at least four options; with
        // fewer, the indexer throws.
        sortDropdown.onValueChanged.AddListener(onSortChanged);
        sortDropdown.captionText.text = "grade";
        sortDropdown.options[0].text = "grade";
        sortDropdown.options[1].text = "level";
        sortDropdown.options[2].text = "name";
        sortDropdown.options[3].text = "attribute";

        // Taps in the scroll list arrive at OnEvent_HeroScroll.
        kHeroScrollList.Setup(OnEvent_HeroScroll, string.Empty);
    }


    /// <summary>
    /// Puts a tapped hero into the first free slot of the selected deck. Slots 0 to 3 are checked
    /// in order, so with slot 0 full and slot 1 empty the hero goes to slot 1. If the hero is
    /// already in the deck, or all four slots are full, nothing changes.
    /// </summary>
    void OnEvent_HeroScroll(long _uid, string _order)
    {
        print("OnEvent_HeroScroll " + _uid + " " + _order );
        bool is_in_deck = GlobalSingleton<GameData>.instance.PlayerData.Deck_is_hero((int)_uid);
        if( is_in_deck == true)
        {
            print("already");
            return;
        }
        //--
        int select_deck = GlobalSingleton<GameData>.instance.PlayerData.SelectedDeck;
        for (int ii = 0; ii < 4; ii++)
        {
            bool is_empty = GlobalSingleton<GameData>.instance.PlayerData.Deck_is_empty(select_deck, ii);
            if( is_empty == true)
            {
                GlobalSingleton<GameData>.instance.PlayerData.addHeroToSelectedDeck(ii, _uid.ToString(), false);

                // Rebuilds the window right away so the hero leaves the scroll list and shows in
                // its slot; the break then stops the hero being added twice.
                resetDeckWindow();
                break;
            }
        }
    }
    public void OnClick_close()
    {
        gameObject.SetActive(false);
    }

    void onSortChanged(int option)
    {
        sortMethod = (SortMethod)option;
        resetDeckWindow();
    }

    /// <summary>
    /// Orders by name ascending, then by Star and Level descending. Two heroes with the same name
    /// and Star 5 and 3 sort with the Star 5 hero first.
    /// </summary>
    int sortByName(Hero x, Hero y)
    {
        int ret = x.HeroName.CompareTo(y.HeroName);
        if (ret != 0)
            return ret;

        ret = y.Star.CompareTo(x.Star);
        if (ret != 0)
            return ret;

        return y.Level.CompareTo(x.Level);
    }

    /// <summary>
    /// Orders by Level descending, then Star descending, then HeroIdx descending. HeroIdx is
    /// compared as a string, so "9" sorts before "10".
    /// </summary>
    int sortByLevel(Hero x, Hero y)
    {
        int ret = y.Level.CompareTo(x.Level);
        if (ret != 0)
            return ret;

        ret = y.Star.CompareTo(x.Star);
        if (ret != 0)
            return ret;

        return y.HeroIdx.CompareTo(x.HeroIdx);
    }

    /// <summary>
    /// Orders by Star descending, then Level descending, then HeroIdx descending as a string.
    /// </summary>
    int sortByGrade(Hero x, Hero y)
    {
        int ret = y.Star.CompareTo(x.Star);
        if (ret != 0)
            return ret;

        ret = y.Level.CompareTo(x.Level);
        if (ret != 0)
            return ret;

        return y.HeroIdx.CompareTo(x.HeroIdx);
    }

    /// <summary>
    /// This is the only comparator with an ascending first key: Attr goes low to high, and ties
    /// fall back to Star and then Level, both descending.
    /// </summary>
    int sortByAttr(Hero x, Hero y)
    {
        int ret = x.Attr.CompareTo(y.Attr);
        if (ret != 0)
            return ret;

        ret = y.Star.CompareTo(x.Star);
        if (ret != 0)
            return ret;

        return y.Level.CompareTo(x.Level);
    }

    void Start()
    {

    }

    /// <summary>
    /// Turns on the preset toggle whose child position, counted from 1, equals SelectedDeck. With
    /// SelectedDeck 2, only the second child is on. Every child must have a Toggle component.
    /// </summary>
    void OnEnable()
    {
        int cur_page = 1;
        int select_deck = GlobalSingleton<GameData>.instance.PlayerData.SelectedDeck;
        foreach (Transform child in presetGrid.transform)
        {
            Toggle presetToggle = child.GetComponent<Toggle>();
            presetToggle.isOn = (cur_page == select_deck);
            cur_page++;
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Rebuilds both grids from GameData. It clears and refills the slot buttons first, then
    /// rebuilds the scroll list sorted by sortMethod, skipping heroes that are already in a deck.
    /// </summary>
    public void resetDeckWindow()
    {

        // Clear SlotGrid
        for (int i = 0; i < slotGridObj.transform.childCount; i++)
        {
            Transform slotTr = slotGridObj.transform.GetChild(i);
            DeckSlot slot = slotTr.GetComponent<DeckSlot>();
            foreach (Transform trObj in slot.attachNode.transform)
            {
                // Unity's Destroy is deferred to the end of the frame, so the children still exist
                // while this loop and the refill below run.
                Destroy(trObj.gameObject);
            }
        }
        // Setting SlotGrid
        Dictionary<int, Hero> selectedDeck = GlobalSingleton<GameData>.instance.PlayerData.SelectedDeck_get();
        for (int i = 0; i < slotGridObj.transform.childCount; i++)
        {
            Transform slotTr = slotGridObj.transform.GetChild(i);
            DeckSlot slot = slotTr.GetComponent<DeckSlot>();
            // Each slot takes its child index as SlotIdx, and that index is also the key looked up
            // in the selectedDeck dictionary.
            slot.SlotIdx = i;
            if (selectedDeck.ContainsKey(i))
            {
                string heroIdx = selectedDeck[i].HeroIdx;
                GameObject newHeroObj = (GameObject)Instantiate(deckHeroBtn_prefab);
                DeckHeroBtn heroBtn = newHeroObj.GetComponent<DeckHeroBtn>();
                heroBtn.initDeckHeroBtn(heroIdx);
                // moveToSlotGrid also checks Deck_is_same; because this hero came from that same
                // slot, it returns before adding again or running the quest check.
                moveToSlotGrid(i, newHeroObj);
            }
        }

        // Clear HeroGrid
        for (int i = 0; i < heroGridObj.transform.childCount; i++)
        {
            Transform heroTr = heroGridObj.transform.GetChild(i);
            Destroy(heroTr.gameObject);
        }
        // Print HeroGrid
        List<Hero> haveHeroes = GlobalSingleton<GameData>.instance.PlayerData.getHaveHeroes();
        switch (sortMethod)
        {

            case SortMethod.Grade:
                haveHeroes.Sort(new Comparison<Hero>(sortByGrade));
                break;
            case SortMethod.Level:
                haveHeroes.Sort(new Comparison<Hero>(sortByLevel));
                break;
            case SortMethod.Name:
                haveHeroes.Sort(new Comparison<Hero>(sortByName));
                break;
            case SortMethod.Attr:
                haveHeroes.Sort(new Comparison<Hero>(sortByAttr));
                break;
        }

        // The scroll list is cleared and filled again in sorted order, then drawn once through
        // RefreshDisplay.
        kHeroScrollList.itemList.Clear();

        foreach (Hero hero in haveHeroes)
        {
            bool isInDeck = GlobalSingleton<GameData>.instance.PlayerData.isHeroInDeck(hero.HeroIdx);
            if (isInDeck)
                continue;

            // int.Parse throws if HeroIdx is not an integer string.
            kHeroScrollList.Hero_add(int.Parse(hero.HeroIdx), hero.IconImage, hero.Level, hero.Star, hero.Attr);
        }

        kHeroScrollList.RefreshDisplay();
    }

    /// <summary>
    /// Sends a slot button back to the hero grid and takes its hero out of the selected deck.
    /// SlotIdx 100 lies outside the slot range 0 to 3. The hero grid is then resized to fit its new
    /// child count.
    /// </summary>
    public void moveToHeroGrid(GameObject btnObj)
    {
        if (btnObj == null)
        {
            GameObject tempObj = new GameObject();
            UnityHelper.setParent(tempObj.transform, heroGridObj.transform, true);
            UnityHelper.setParent(tempObj.transform, null, true);
            GameObject.Destroy(tempObj);
        }
        else
        {
            UnityHelper.setParent(btnObj.transform, heroGridObj.transform, true);

            btnObj.transform.localScale = new Vector3(1f, 1f, 1f);
            btnObj.transform.localPosition = Vector3.zero;
            DeckHeroBtn deckHeroBtn = btnObj.GetComponent<DeckHeroBtn>();
            deckHeroBtn.SlotIdx = 100;
            deckHeroBtn.changeImage(true);

            GlobalSingleton<GameData>.instance.PlayerData.releaseHeroFromSelectedDeck(deckHeroBtn.HeroIdx, true);
            Grid_resize_Hero();
        }
    }

    /// <summary>
    /// Parents the button to the slot's attach node, resets its scale and position, and records the
    /// slot index. If the button was already in the deck, its hero is released first, so it then
    /// fills only the new slot. If the deck already holds that hero at this slot, it returns before
    /// adding or checking quests.
    /// </summary>
    public void moveToSlotGrid(int slotIdx, GameObject btnObj)
    {
        Transform slotTr = slotGridObj.transform.GetChild(slotIdx);
        DeckSlot slot = slotTr.GetComponent<DeckSlot>();
        UnityHelper.setParent(btnObj.transform, slot.attachNode.transform, true);
        btnObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        btnObj.transform.localPosition = Vector3.zero;
        DeckHeroBtn deckHeroBtn = btnObj.GetComponent<DeckHeroBtn>();
        deckHeroBtn.SlotIdx = slotIdx;
        if (deckHeroBtn.IsDeckIn)
        {
            GlobalSingleton<GameData>.instance.PlayerData.releaseHeroFromSelectedDeck(deckHeroBtn.HeroIdx, true);
        }
        deckHeroBtn.changeImage(false);

        Grid_resize_Hero();
        if (GlobalSingleton<GameData>.instance.PlayerData.Deck_is_same(slotIdx, int.Parse(deckHeroBtn.HeroIdx)))
        {
            return;
        }
        GlobalSingleton<GameData>.instance.PlayerData.addHeroToSelectedDeck(slotIdx, deckHeroBtn.HeroIdx, true);

        // After a real deck change, if quest 1002 passes its check, Quest_ok runs, and a "0" reply
        // loads the "scLobby" scene.
        if (CQuest.Instance.QuestCheck(1002))
        {
            CGame.Instance.Quest_ok("", (string rtn) =>
            {
                if (rtn == "0")
                {
                    LoadingGirl.instance.changeScene("scLobby");
                }
            });
        }
    }

    /// <summary>
    /// Sizes the hero grid to one row: width is children × cell width plus spacing × (children −
    /// 1). With 3 children, cell width 100 and spacing 10, that gives 3×100 + 10×2 = 320, and the
    /// height is one cell.
    /// </summary>
    public void Grid_resize_Hero()
    {
        int numOfChild_hero = heroGridObj.transform.childCount;
        // DeckWindow width
        Vector2 sizeDelta = Vector2.zero;
        Vector2 cellSize = heroGridObj.GetComponent<GridLayoutGroup>().cellSize;
        Vector2 spacing = heroGridObj.GetComponent<GridLayoutGroup>().spacing;

        sizeDelta.x = numOfChild_hero * cellSize.x + spacing.x * (numOfChild_hero - 1);
        sizeDelta.y = cellSize.y;

        heroGridObj.GetComponent<RectTransform>().sizeDelta = sizeDelta;
    }

    /// <summary>
    /// When CGame's TimeDelay_is reports true for 0.3 seconds, the press is ignored. This check
    /// runs before the log line, the move and the sound.
    /// </summary>
    public void pressedReleaseBtn(GameObject obj)
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }
        Debug.Log("release deck hero : " + obj.GetComponent<DeckHeroBtn>().HeroIdx);

        moveToHeroGrid(obj);
        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }

    public void pressedClosedBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }
        gameObject.SetActive(false);
        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }

    /// <summary>
    /// Only a deck number that differs from the current one is acted on. The preset toggles are set
    /// only in OnEnable, not here.
    /// </summary>
    public void pressedPresetBtn(int deck)
    {
        if (GlobalSingleton<GameData>.instance.PlayerData.SelectedDeck == deck)
            return;

        GlobalSingleton<GameData>.instance.PlayerData.SelectDeck_set( deck );
        resetDeckWindow();
    }
}
