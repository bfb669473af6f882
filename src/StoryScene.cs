/*
 * Plays a mission's story script one line per frame. Update takes the line at
 * missionManager.currentStoryIdx, and excuteCommand dispatches it by its command string to the
 * image, name, focus, shake or general handlers. The "wait" and fade commands set flags that pause
 * Update until a mouse release or the fade's one second ends. When the index passes maxStoryIdx,
 * or the skip button is pressed, isStartScript is cleared and missionManager.nextAction hands
 * control back to the mission.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

using System.Collections;
using System.Collections.Generic;


public class StoryScene : MonoBehaviour
{
    public GameObject curtainObj;
    public GameObject panelObj;
    public GameObject backgroundObj;
    public GameObject commandLabelObj;
    public GameObject chatLabelObj;
    public GameObject leftCharacterObj;
    public GameObject rightCharacterObj;
    public GameObject centerCharacterObj;
    public GameObject leftCharacterNode;
    public GameObject rightCharacterNode;
    public Text commonLabel;        // 화자의 이름이 출력되는 Text
    public Text chatScript;         // 화자의 대사가 출력되는 Text

    /// <summary>
    /// True while Update should keep running script lines. It is cleared at the end of the script
    /// or on skip so that nextAction is reached only once through Update.
    /// </summary>
    private bool isStartScript;
    /// <summary>
    /// Set by the "wait" command and cleared by a left mouse button release in Update.
    /// </summary>
    private bool isWait;
    /// <summary>
    /// Set by the fade commands and cleared by the fade coroutines after one second.
    /// </summary>
    private bool isFadeTime;

    private Vector3 defaultScale;

    // The dungeon's or the world map's manager: both hold the story and go on with nextAction.
    private dynamic missionManager;

    /********************************************/

    void Start()
    {
		SoundManager.instance.PlayBGM ("bgm_explore");
        if (!GlobalSingleton<GameData>.instance.IsGameDataInit)
        {
            GlobalSingleton<GameData>.instance.initGameData();
        }

        // missionManager is dynamic, so its members are resolved at run time, and a missing member
        // fails only when it is used.
        missionManager = GlobalSingleton<BattleModeManager>.instance.currentBattleMode();
        missionManager.initMissionStory();

        commonLabel.text = string.Empty;
        printChatScript(string.Empty);

        defaultScale = leftCharacterObj.transform.localScale;

        // Set last, so Update starts on the script only after the labels have been cleared.
        isStartScript = true;

        //이어하기 스토리 넘김
        if (GlobalSingleton<GameData>.instance.PlayerData.bMissionContinue == true)
        {
            StartCoroutine(AutoSkip());
        }
    }

    /// <summary>
    /// Waits one second, then runs the normal skip path, which fades the curtain and calls
    /// nextAction.
    /// </summary>
    IEnumerator AutoSkip()
    {
        yield return new WaitForSeconds(1.0f);
        pressedSkipBtn();
    }

    void Update()
    {
        if (isStartScript == true)
        {
            if (missionManager.currentStoryIdx <= missionManager.maxStoryIdx)
            {
                if (isWait == true)
                {
                    // 사용자의 화면 클릭을 기다린다.
                    if (Input.GetMouseButtonUp(0))
                    {
                        isWait = false;
                    }

                    // Returning here keeps the index from moving until the click.
                    return;
                }

                if (isFadeTime == true)
                {
                    return;
                }

                // The line is run before the index moves on. A "wait" line therefore sets isWait
                // with the index already pointing past it, and the next line waits for the click.
                lineParse(missionManager.currentStoryIdx);
                missionManager.currentStoryIdx++;
            }
            else
            {
                isStartScript = false;
                LoadingGirl.instance.gameObject.SetActive(true);
                missionManager.nextAction();
            }
        }
    }

    /// <summary>
    /// 한 스크립트 라인을 분석하는 함수.
    /// </summary>
    /// <param name="idx"></param>
    private void lineParse(int idx)
    {
        // The row is fetched by its index as a string; the spoken text comes from the ko column.
        List<string> lines = missionManager.getStoryLine(idx.ToString());

        string command = lines[(int)StoryTableSequence.command];
        string value = lines[(int)StoryTableSequence.com_value];
        string script = lines[(int)StoryTableSequence.ko];

        excuteCommand(command, value, script);
    }

    /// <summary>
    /// 스토리 명령어(대사, 이미지) 분류 함수
    /// </summary>
    /// <param name="command"></param>
    /// <param name="script"></param>
    private void excuteCommand(string command, string com_value, string script)
    {
        // Commands are matched as exact strings. Anything not listed goes to generalCommand, which
        // ignores strings it does not know.
        if (command == "image_off" || command == "image_l_off" || command == "image_r_off" || command == "image_c_off" || command == "image_l" || command == "image_r" || command == "image_c" || command == "image_b")
        {
            imageCommand(command, com_value);
        }
        else if (command == "name_off" || command == "name")
        {
            nameCommand(command, script);
        }
        else if (command == "focus_l" || command == "focus_r")
        {
            focusCommand(command);
        }
        else if (command == "shake_all" || command == "shake_left" || command == "shake_right" || command == "shake_twin")
        {
            shakeCommand(command);
        }
        else
        {
            generalCommand(command, script);
        }
    }
    
    private void imageCommand(string command, string com_value)
    {
        // com_value names a prefab under this folder; for example, "hero_a" loads
        // "prefabs/story/hero_a".
        string resFolderPath = "prefabs/story/";
        string equipPath = resFolderPath + com_value;

        if (command == "image_off")
        {
            leftCharacterObj.SetActive(false);
            rightCharacterObj.SetActive(false);
            centerCharacterObj.SetActive(false);
        }
        else if (command == "image_l_off")
        {
            leftCharacterObj.SetActive(false);
        }
        else if (command == "image_c_off")
        {
            centerCharacterObj.SetActive(false);
        }
        else if (command == "image_r_off")
        {
            rightCharacterObj.SetActive(false);
        }
        else if (command == "image_l")
        {
            // Any previous character in the slot is destroyed before the new one is created, so
            // each slot shows one character.
            if (leftCharacterObj.transform.childCount > 0)
            {
                Destroy(leftCharacterObj.transform.GetChild(0).gameObject);
            }
            GameObject obj = Instantiate(ResourceManager.loadStoryCharacter(equipPath), leftCharacterObj.transform);

            StoryHero s = obj.GetComponent<StoryHero>();
            // A StoryHero is added when the prefab lacks one, because focusCommand calls focus and
            // unFocus on every slot's first child.
            if (!s)
            {
                obj.AddComponent<StoryHero>();
            }

            obj.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);

            leftCharacterObj.SetActive(true);
        }
        else if (command == "image_r")
        {
            if (rightCharacterObj.transform.childCount > 0)
            {
                Destroy(rightCharacterObj.transform.GetChild(0).gameObject);
            }
            // The new character is created under the left slot and then moved under
            // rightCharacterObj by setParent. Its position and scale are reset after the move.
            GameObject obj = Instantiate(ResourceManager.loadStoryCharacter(equipPath), leftCharacterObj.transform);

            StoryHero s = obj.GetComponent<StoryHero>();
            if (!s)
            {
                obj.AddComponent<StoryHero>();
            }

            UnityHelper.setParent(obj.transform, rightCharacterObj.transform, true);
            obj.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);

            rightCharacterObj.SetActive(true);
        }
        else if (command == "image_b")
        {
            ImageHelper.setBackground(backgroundObj.GetComponent<Image>(), com_value);
            backgroundObj.SetActive(true);
        }
    }

    private void shakeCommand(string command)
    {
        // These are separate if statements, and only shake_all also shakes the background.
        if (command == "shake_all")
        {
            leftCharacterNode.GetComponent<Shake>().play(1, 1, 1);
            rightCharacterNode.GetComponent<Shake>().play(1, 1, 1);
            backgroundObj.GetComponent<Shake>().play(1, 1, 1);
        }
        if (command == "shake_left")
        {
            leftCharacterNode.GetComponent<Shake>().play(1, 1, 1);
        }
        if (command == "shake_right")
        {
            rightCharacterNode.GetComponent<Shake>().play(1, 1, 1);
        }
        if (command == "shake_twin")
        {
            leftCharacterNode.GetComponent<Shake>().play(1, 1, 1);
            rightCharacterNode.GetComponent<Shake>().play(1, 1, 1);
        }
    }

    private void focusCommand(string command)
    {
        resetFocus();

        if (command == "focus_l")
        {
            if(leftCharacterObj.transform.childCount > 0)
            {
                StoryHero s = leftCharacterObj.transform.GetChild(0).GetComponent<StoryHero>();
                s.focus();
                // A higher sibling index draws later in Unity UI, so the focused side's node ends
                // up on top of the other one.
                leftCharacterNode.transform.SetSiblingIndex(2);
            }

            if (rightCharacterObj.transform.childCount > 0)
            {
                StoryHero s = rightCharacterObj.transform.GetChild(0).GetComponent<StoryHero>();
                s.unFocus();
                rightCharacterNode.transform.SetSiblingIndex(1);
            }
        }
        else if (command == "focus_r")
        {
            if (leftCharacterObj.transform.childCount > 0)
            {
                StoryHero s = leftCharacterObj.transform.GetChild(0).GetComponent<StoryHero>();
                s.unFocus();
                leftCharacterNode.transform.SetSiblingIndex(1);
            }

            if (rightCharacterObj.transform.childCount > 0)
            {
                StoryHero s = rightCharacterObj.transform.GetChild(0).GetComponent<StoryHero>();
                s.focus();
                rightCharacterNode.transform.SetSiblingIndex(2);
            }
        }
        else if (command == "focus_c")
        {

        }
    }

    private void resetFocus()
    {
    }

    private void nameCommand(string command, string script)
    {
        if (command == "name_off")
        {
            commonLabel.gameObject.SetActive(false);
        }
        else if (command == "name")
        {
            commonLabel.gameObject.SetActive(true);
            commonLabel.text = script;
        }
    }

    private void generalCommand(string command, string script)
    {
        // Unknown commands fall through all the branches and do nothing.
        if (command == "wait")
        {
            isWait = true;
        }
        else if (command == "text")
        {
            printChatScript(script);
        }
        else if (command == "text_off")
        {
            printChatScript(string.Empty);
        }
        else if (command == "fade_in")
        {
            // fade_in starts fadeOut, which takes the curtain to alpha 0 and reveals the scene.
            // fade_out clears the chat text and starts fadeIn, which makes the curtain opaque.
            isFadeTime = true;
            StartCoroutine(fadeOut(curtainObj));
        }
        else if (command == "fade_out")
        {
            printChatScript(string.Empty);
            isFadeTime = true;
            StartCoroutine(fadeIn(curtainObj));
        }
    }

    private void printChatScript(string script)
    {
        chatScript.text = script;
    }

    private IEnumerator fadeIn(GameObject obj)
    {
        // The one-second CrossFadeAlpha and the one-second wait both use scaled time, so
        // isFadeTime clears when the fade ends.
        obj.GetComponent<Image>().CrossFadeAlpha(1.0f, 1.0f, false);
        yield return new WaitForSeconds(1.0f);
        isFadeTime = false;
    }

    private IEnumerator fadeOut(GameObject obj)
    {
        obj.GetComponent<Image>().CrossFadeAlpha(0.0f, 1.0f, false);
        yield return new WaitForSeconds(1.0f);
        isFadeTime = false;
    }

    /// <summary>
    /// Ends the script at once: no further lines run, because isStartScript is cleared before
    /// nextAction is called.
    /// </summary>
    public void pressedSkipBtn()
    {
		if (CGame.Instance.TimeDelay_is (0.3f))
			return;
        StartCoroutine(fadeIn(curtainObj));

        LoadingGirl.instance.gameObject.SetActive(true);

        isStartScript = false;
        missionManager.nextAction();
		SoundManager.instance.PlaySound ("eff_ui_botton_com");
    }
}
