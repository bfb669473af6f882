/*
 * Runs scripted tutorials built from a table that TutorialLoader parses into Data entries, each
 * holding ordered Steps. Every frame, PlayAvailable looks for the first autoplay, non-sub entry
 * that matches the current scene, is not yet cleared, passes its condition and has its pretutorial
 * cleared. DoPlay then runs that entry's steps as a coroutine: it waits for each step's scene and
 * object, starts the guide character's dialog, and waits until the dialog ends and any required
 * button is clicked. Step callbacks reset the step's waiting flag, which lets DoPlay advance. Only
 * one tutorial name is held in playing_tutorial, and finished names go into the static Cleared
 * list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Linq;


public class Tutorial : MonoBehaviour
{
    public class Condition
    {
        public string scene;
        public string key;
    }

    /// <summary>
    /// One tutorial entry. Entries with isSub set are skipped by PlayAvailable and run only when a
    /// parent step names them in subdata.
    /// </summary>
    public class Data
    {
        public string name;
        public string scene;
        public string pretutorial;
        /// <summary>
        /// The loader overrides this only when a createdata row has a non-empty cell after
        /// pretutorial.
        /// </summary>
        public bool autoplay = true;
        public Func<bool> condition;
        public List<Step> steps;
        public bool isSub;

        /// <summary>
        /// A missing condition counts as satisfied, so entries built without one are eligible
        /// whenever their other checks pass.
        /// </summary>
        public bool checkCondition()
        {
            if (condition == null)
                return true;

            return condition();
        }
    }

    /// <summary>
    /// One beat of a tutorial: either a link to a sub entry through subdata, or a dialog line with
    /// optional waits, a button to click and a highlight. The set methods return the same instance
    /// so calls can be chained.
    /// </summary>
    public class Step
    {
        public string subdata;
        public bool clear;
        public bool hide;
        public GuideGirlState state;

        /// <summary>
        /// Resource path given to changeTalker, which loads a new instance only when this differs
        /// from the talker already loaded.
        /// </summary>
        public string talkerid = "prefabs/guideGirl";

        public bool left = true;

        public string waitfor;
        public string waitscene;
        public string msg;
        public string btn;
        public string indicate;
        public bool reversehighlight;
        public bool fullscreen = true;
        /// <summary>
        /// Seconds to wait after the text finishes before the dialog ends by itself; a negative
        /// value waits for a click.
        /// </summary>
        public float autoskip = -1f;
        Tutorial tutorial;

        /// <summary>
        /// StartStep sets this, and onDlgEnded (no button) or onBtnClicked clears it; DoPlay polls
        /// it each frame to know when to advance.
        /// </summary>
        public bool waiting { get; private set; }

        public Step setwaitfor(string val)
        {
            waitfor = val;
            return this;
        }

        public Step setwaitscene(string val)
        {
            waitscene = val;
            return this;
        }

        public Step setbtn(string btn, bool reversehighlight = false)
        {
            this.btn = btn;
            this.reversehighlight = reversehighlight;
            return this;
        }

        public Step setfullscreen(bool val)
        {
            fullscreen = val;
            return this;
        }

        public Step setindicate(string v, bool reversehighlight = false)
        {
            indicate = v;
            this.reversehighlight = reversehighlight;
            return this;
        }

        public Step setstate(GuideGirlState state)
        {
            this.state = state;
            return this;
        }

        public Step setcleared()
        {
            clear = true;
            return this;
        }

        public Step sethide()
        {
            hide = true;
            return this;
        }

        /// <summary>
        /// The talker is changed before setDialog because changeTalker selects the balloon that the
        /// text routine writes into.
        /// </summary>
        public void StartStep(Tutorial tutorial)
        {
            this.tutorial = tutorial;
            if (waitscene == "scSearch")
            {
                Search.bAutoProcess = false;
                Search.bSpeedFast = false;
            }

            if (!String.IsNullOrEmpty(talkerid))
            {
                tutorial.changeTalker(talkerid, left);
            }

            if (state != GuideGirlState.none)
                tutorial.changeState(state);

            // A local copy, so the stored value stays unchanged. With a button, or with no
            // message, 0 ends the dialog as soon as the text finishes: a step with msg and btn and
            // autoskip -1 still reaches onDlgEnded and then waits on the button.
            float autoskip = this.autoskip;
            if (!string.IsNullOrEmpty(btn) || string.IsNullOrEmpty(msg))
                autoskip = 0f;
            
            tutorial.setDialog(msg, onDlgEnded, autoskip, fullscreen);

            if (!string.IsNullOrEmpty(indicate))
            {
                tutorial.setIndicate(indicate, reversehighlight);
            }

            waiting = true;
        }

        /// <summary>
        /// Returns true while the current scene differs from a non-empty waitscene, or while
        /// waitfor names an object that GameObject.Find can't return or that is inactive. Empty
        /// fields add no wait.
        /// </summary>
        public bool shouldWait(Tutorial tutorial)
        {
            if (!string.IsNullOrEmpty(waitscene) && tutorial.scene != waitscene)
                return true;
            if (!string.IsNullOrEmpty(waitfor))
            {
                var go = GameObject.Find(waitfor);
                if (!go)
                    return true;

                if (!go.activeInHierarchy)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Called through onDlgClicked after a click or autoskip. A hide step also hides the
        /// talker. Without a button the step ends here; otherwise it keeps waiting for
        /// setWaitingClick's callback.
        /// </summary>
        void onDlgEnded()
        {
            if (hide)
                tutorial.clearDialog(true);
            if (string.IsNullOrEmpty(btn))
            {
                waiting = false;
            }
            else
            {
                tutorial.setWaitingClick(btn, reversehighlight, onBtnClicked);
            }
        }

        void onBtnClicked()
        {
            waiting = false;
        }
    }

    Canvas canvas;

    /// <summary>
    /// Names of cleared tutorials, built lazily by Cleared. Splitting an empty string with
    /// RemoveEmptyEntries gives no entries, so the list starts empty.
    /// </summary>
    static List<string> cleared;
    public static List<string> Cleared
    {
        get
        {
            // Null until GameData has an instance with PlayerData; PlayAvailable treats null as
            // not ready and returns.
            if (!GameData.hasInstance() || GameData.instance.PlayerData == null)
                return null;

            if (cleared == null)
            {
                string pa = String.Empty;

                if (pa == null)
                    cleared = new List<string>();
                else
                    cleared = new List<string>(pa.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            }
            return cleared;
        }
    }

    /// <summary>
    /// Every registered Data, filled by createData while TutorialLoader parses the table.
    /// </summary>
    static List<Data> datas;
    public static List<Data> Datas
    {
        get
        {
            if (datas == null)
            {
                reloadScript();
            }
            return datas;
        }
    }

    /// <summary>
    /// The new list must exist before loading because createData adds to it and checks it for
    /// duplicates.
    /// </summary>
    public static void reloadScript()
    {
        datas = new List<Data>();
        TutorialLoader.load();
    }

    static Tutorial _instance;
    /// <summary>
    /// Uses a Tutorial already in the scene, or instantiates prefabs/tutorial from Resources, and
    /// keeps it across scene loads. Reading Datas here triggers the first table load.
    /// </summary>
    public static Tutorial instance
    {
        get
        {
            if (!_instance)
            {
                var i = FindObjectOfType<Tutorial>();
                if (!i)
                {
                    var o = (GameObject)Instantiate(Resources.Load<GameObject>("prefabs/tutorial"));
                    i = o.GetComponent<Tutorial>();
                }

                if (i)
                {
                    DontDestroyOnLoad(i.gameObject);
                    _instance = i;
                    if (Datas != null)
                    {
                    }
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// With val true, the name is added at most once; with val false, it is removed. Cleared must
    /// be non-null, which needs GameData and PlayerData to be ready.
    /// </summary>
    public static void setCleared(string name, bool val)
    {
        print(">>>>> ClearedTutorial : " + name);

        if (val && !Cleared.Contains(name))
            Cleared.Add(name);
        else if (!val)
            Cleared.Remove(name);

        var sb = new StringBuilder();
        foreach (var s in Cleared)
        {
            sb.Append(s);
            sb.Append(';');
        }
    }

    /// <summary>
    /// Returns false while Cleared is unavailable, so nothing counts as cleared before player data
    /// exists.
    /// </summary>
    public static bool isCleared(string name)
    {
        if (Cleared == null)
            return false;

        return Cleared.Contains(name);
    }

    public Transform talkerAnchorL, talkerAnchorR;
    /// <summary>
    /// Seconds between revealing successive text positions in doSetDialog.
    /// </summary>
    public float dlginterval = 0.05f;
    public GameObject highlightPrefab;

    /// <summary>
    /// Reading this finds or creates the component through instance.
    /// </summary>
    public static bool isPlaying
    {
        get { return instance.playing_tutorial != null; }
    }

    public GameObject letterbox_top, letterbox_bottom;
    /// <summary>
    /// The state last requested from setLetterBox, so repeated calls don't restart the tweens. It
    /// starts true, so the clearDialog call in Start runs the shrink tween.
    /// </summary>
    bool letterbox = true;
    public float letterboxScaleTime = 0.6f;
    public GameObject balloonL;
    public Text balloonTxtL;
    public GameObject balloonR;
    public Text balloonTxtR;
    public GameObject dlgBtn;

    /// <summary>
    /// Side selected by the last changeTalker call; while it is null, clearDialog hides both
    /// balloons.
    /// </summary>
    GameObject balloon;
    Text balloonTxt;
    /// <summary>
    /// Set by SetScene2 and compared with Data.scene, Step.waitscene and scLobby.
    /// </summary>
    string scene;

    public static bool isEnabled
    {
        get { return true; }
        set { }
    }

    GameObject highlight;
    /// <summary>
    /// Name of the running tutorial. While it is non-null, PlayAvailable starts nothing. DoPlay
    /// resets it only if it still holds that run's name, so a nested sub run leaves the parent's
    /// name in place.
    /// </summary>
    string playing_tutorial;
    /// <summary>
    /// Set only by TutorialPlay; PlayAvailable leaves it at whatever value it last had.
    /// </summary>
    bool playingTip;
    String talkerid;
    GuideGirl _talker;
    Button waitingBtn;
    Toggle waitingToggle;
    TextScroller textScroller;
    /// <summary>
    /// Number of positions revealed, passed to TextScroller.build. onDlgClicked jumps it to
    /// totalLength to show the full text.
    /// </summary>
    int dlgPos;
    float autoskip;
    Action dlgCallback;
    Action btnCallback;
    Coroutine dlgRoutine;

    /// <summary>
    /// Builds a Data and registers it unless the name already exists. On a duplicate it logs and
    /// returns the unregistered Data, so later lookups by name find the first one. Needs datas set
    /// by reloadScript.
    /// </summary>
    public static Data createData(string name, string scene, string pretutorial, bool isSub, Func<bool> condition, params Step[] steps)
    {
        var param = new Data();
        param.name = name;
        param.isSub = isSub;
        param.scene = scene;
        param.pretutorial = pretutorial;
        param.condition = condition;
        param.steps = new List<Step>(steps);
        if (datas.Exists(d => d.name == name))
        {
            Debug.LogError("Tutorial name is duplicated: " + name);
            return param;
        }
        datas.Add(param);
        return param;
    }

    public static Data createData(string name, string scene, string pretutorial, Func<bool> condition, params Step[] steps)
    {
        return createData(name, scene, pretutorial, false, condition, steps);
    }

    /// <summary>
    /// Loads the default guide character on first use so callers reach a talker whenever that
    /// resource loads.
    /// </summary>
    GuideGirl talker
    {
        get
        {
            if (_talker == null) changeTalker("prefabs/guideGirl", true);
            return _talker;
        }
    }

    internal bool isPlayingTip
    {
        get { return !String.IsNullOrEmpty (playing_tutorial) && playingTip; }
    }

    /// <summary>
    /// Clears the dialog only if no tutorial was started before Start ran, so one begun earlier
    /// through instance is not wiped.
    /// </summary>
    void Start()
    {
        canvas = GetComponent<Canvas>();
        if (playing_tutorial == null)
        {
            dlgBtn.SetActive(false);
            clearDialog();
        }
    }

    /// <summary>
    /// Records the scene and checks for a tutorial at once instead of waiting for the next Update.
    /// </summary>
    public void SetScene2(string scene)
    {
        this.scene = scene;
        PlayAvailable ();
    }

    void Update()
    {
        // The component survives scene loads, so the canvas camera is set again whenever it is
        // missing.
        if (canvas.worldCamera == null)
            canvas.worldCamera = Camera.main;

        PlayAvailable();
    }

    /// <summary>
    /// Stops DoPlay and any dialog routine. The name is cleared, so PlayAvailable may start another
    /// tutorial on the next Update.
    /// </summary>
    public void TutorialStop()
    {
        print("TutorialStop");
        playing_tutorial = null;
        clearDialog(true);
        this.StopAllCoroutines();
    }

    /// <summary>
    /// Starts at most one tutorial per call, the first in table order that passes every filter. For
    /// example, if A has no pretutorial and B names A, both in this scene, A starts first; B
    /// becomes eligible only after DoPlay marks A cleared and resets playing_tutorial.
    /// </summary>
    void PlayAvailable()
    {
        if (!isEnabled || Cleared == null)
            return;

        if (playing_tutorial != null)
            return;

        var datas = Datas;
        for (int i = 0; i < datas.Count; i++)
        {
            var data = datas[i];
            if (!data.autoplay)
                continue;
            if (data.scene != scene)
                continue;
            if (data.isSub)
                continue;
            if (isCleared(data.name))
                continue;
            if (!data.checkCondition())
                continue;
            if (!String.IsNullOrEmpty(data.pretutorial) && !isCleared(data.pretutorial))
                continue;

            playing_tutorial = data.name;
            print("PlayAvailable >>>>> DoPlay : " + playing_tutorial);
            StartCoroutine(DoPlay(data));
            break;
        }
    }

    /// <summary>
    /// Integer Random.Range excludes its upper bound, so the index falls in 0..Length-1.
    /// </summary>
    public void PlayRandom(bool tip, params string[] names)
    {
        int i = UnityEngine.Random.Range(0, names.Length);
        TutorialPlay(names[i], tip);
    }

    /// <summary>
    /// Starts the named entry without checking scene, cleared state, condition, pretutorial or
    /// isSub, even while another run is active. An unknown name does nothing.
    /// </summary>
    public void TutorialPlay(string name, bool tip)
    {
        if (!isEnabled)
            return;
        var data = Datas.Find(d => d.name == name);
        if (data == null)
            return;
        playing_tutorial = data.name;
        playingTip = tip;
        print("TutorialPlay >>>>> DoPlay" + playing_tutorial);
        StartCoroutine(DoPlay(data));
    }

    /// <summary>
    /// Runs the steps in order. A subdata step runs its sub entry as a nested coroutine unless that
    /// entry is already cleared. A dialog step waits for shouldWait to pass, starts, then waits for
    /// waiting to drop.
    /// </summary>
    IEnumerator DoPlay(Data data)
    {
        int curstep = 0;
        while (true)
        {
            if (data.steps.Count <= curstep)
                break;
            var step = data.steps[curstep];
            print("curstep : " + curstep);
            if (!string.IsNullOrEmpty(step.subdata))
            {
                if (!isCleared(step.subdata))
                {
                    var sub = Datas.Find(d => d.name == step.subdata);
                    if (sub != null)
                    {
                        print("Sub >>>>> DoPlay  " );
                        // Yielding the started coroutine suspends this loop until the sub run
                        // finishes. That run marks the sub cleared, so a later replay skips it.
                        yield return StartCoroutine(DoPlay(sub));
                    }
                }
            }
            else
            {
                while (step.shouldWait(this))
                {
                    yield return null;
                }
                step.StartStep(this);
                print("step.Start "+ curstep);
                while (step.waiting)
                {
                    yield return null;
                }
            }
            // Dialog and highlight are removed after every step, so the next step starts from a
            // blank view.
            clearDialog(false);
            if (highlight)
                Destroy(highlight.gameObject);

            // A clear step marks the whole tutorial cleared before its end, so it won't autoplay
            // again even if TutorialStop interrupts it later.
            if (step.clear)
                setCleared(data.name, true);
            curstep++;
        }

        print(">>>>>>>>>> DoPlay : setCleared : " + data.name);
        setCleared(data.name, true);
		clearDialog();
        // In scLobby the talker stays shown and goes idle; in other scenes it is hidden.
        if (scene == "scLobby")
            talker.changeState((int)GuideGirlState.idle);
        else
            talker.gameObject.SetActive(false);
        if (playing_tutorial == data.name)
            playing_tutorial = null;
    }

    /// <summary>
    /// Instantiates a new talker only when the path changes, adding a Button so clicks on the
    /// character reach OnTalkerClicked. It then moves the talker to the left or right anchor and
    /// selects the matching balloon.
    /// </summary>
    void changeTalker(string path, bool left)
    {
        if (talkerid != path)
        {
            if (_talker)
            {
                Destroy(_talker.gameObject);
            }

            var res = Resources.Load<GameObject>(path);
            // On a failed load it returns before changing the anchor or the balloon.
            if (!res)
            {
                Debug.LogError("changeTalker no object: " + path);
                return;
            }

            var tgo = (GameObject)Instantiate(res);
            _talker = tgo.GetComponent<GuideGirl>();

            var comp = tgo.AddComponent<Button>();
            comp.onClick.AddListener(OnTalkerClicked);
            talkerid = path;
        }
        talker.gameObject.SetActive(true);

        var rectTr = _talker.GetComponent<RectTransform>();
        UnityHelper.setParent(rectTr, left ? talkerAnchorL : talkerAnchorR, true);
        // Reset after reparenting so the talker sits at the anchor origin at unit scale.
        rectTr.localPosition = Vector3.zero;
        rectTr.localScale = Vector3.one;

        balloonL.SetActive(false);
        balloonR.SetActive(false);
        balloon = left ? balloonL : balloonR;
        balloonTxt = left ? balloonTxtL : balloonTxtR;
    }

    public void changeState(GuideGirlState state)
    {
        talker.changeState ((int)state);
    }

    /// <summary>
    /// Hides the balloon and letterbox and drops both pending callbacks, so a later dialog end or
    /// click no longer advances a step.
    /// </summary>
    public void clearDialog(bool hideTalker = false)
    {
        if (hideTalker && talker)
        {
            talker.gameObject.SetActive (false);
        }
        setLetterBox (false);
        if (balloon == null)
        {
            balloonL.SetActive(false);
            balloonR.SetActive(false);
        }
        else
            balloon.SetActive(false);
        dlgCallback = null;
        btnCallback = null;
    }

    /// <summary>
    /// A fullscreen dialog shows dlgBtn, lets it through CustomRaycaster and shows the letterbox.
    /// Otherwise, raycast filtering is cleared and the letterbox is hidden. Any running text
    /// routine is stopped so only one writes to the balloon.
    /// </summary>
    public void setDialog(string dlg, Action dlgendCallback, float autoskip, bool fullscreen)
    {
        if (fullscreen)
        {
            CustomRaycaster.addAllowed(dlgBtn);
            dlgBtn.SetActive(true);
            setLetterBox(true);
        }
        else
        {
            CustomRaycaster.clearAllowed();
            dlgBtn.SetActive(false);
            setLetterBox(false);
        }
        dlgCallback = dlgendCallback;
        this.autoskip = autoskip;
        dlgPos = 0;
        if (dlgRoutine != null)
            StopCoroutine(dlgRoutine);
        dlgRoutine = StartCoroutine(doSetDialog(dlg));
    }

    /// <summary>
    /// Reveals one more position every dlginterval seconds. For example, a message with totalLength
    /// 10 at 0.05 takes about 0.5 s; autoskip 3 then adds 3 s before onDlgClicked ends the dialog.
    /// A negative autoskip waits for a click.
    /// </summary>
    IEnumerator doSetDialog(string dlg)
    {
        textScroller = new TextScroller(dlg);
        while (dlgPos < textScroller.totalLength)
        {
            string txt = textScroller.build(dlgPos);
            balloon.SetActive(true);
            balloonTxt.text = txt;
            yield return new WaitForSeconds(dlginterval);
            dlgPos++;
        }
        // An empty message leaves the balloon hidden; with autoskip 0 from StartStep, the step
        // moves on at once.
        if (string.IsNullOrEmpty(dlg))
        {
            balloon.SetActive(false);
        }

        if (autoskip < 0f)
            yield break;
        yield return new WaitForSeconds(autoskip);
        onDlgClicked();
    }

    /// <summary>
    /// A click while text is still scrolling shows the full text; the next click, or autoskip, ends
    /// the dialog. A null textScroller counts as finished. dlgCallback is nulled after it runs, so
    /// a further call ends nothing.
    /// </summary>
    public void onDlgClicked()
    {
        if (textScroller == null || dlgPos >= textScroller.totalLength)
        {
            dlgBtn.SetActive(false);
            CustomRaycaster.clearAllowed();
            if (dlgCallback != null)
            {
                dlgCallback();
                dlgCallback = null;
            }
        }
        else
        {
            dlgPos = textScroller.totalLength;
            string txt = textScroller.build(dlgPos);
            balloonTxt.text = txt;
        }
    }

    /// <summary>
    /// Lets only the target through CustomRaycaster, subscribes to its Button click or Toggle
    /// change, and highlights it; OnBtnClicked then runs btnCallback once. A missing object or
    /// component is logged and no callback is stored.
    /// </summary>
    public void setWaitingClick(string path, bool reversehighlight, Action btnCallback)
    {
        setLetterBox(false);
        var go = GameObject.Find(path);
        if (!go)
        {
            Debug.LogError("setWaitingClick no object: " + path);
            CustomRaycaster.addAllowed(null);
            return;
        }
        var btn = go.GetComponent<Button>();
        var toggle = go.GetComponent<Toggle>();

        if (!btn && !toggle)
        {
            Debug.LogError("setWaitingClick not button: " + path);
            CustomRaycaster.addAllowed(null);
            return;
        }
        this.btnCallback = btnCallback;
        waitingBtn = btn;
        waitingToggle = toggle;
        CustomRaycaster.addAllowed(go);
        if (btn)
            btn.onClick.AddListener(OnBtnClicked);
        if (toggle)
            toggle.onValueChanged.AddListener(OnToggleClicked);

        var rTr = go.GetComponent<RectTransform>();
        createHighlight(rTr, reversehighlight);
    }

    /// <summary>
    /// Replaces any earlier highlight with a copy of highlightPrefab on the target's layer, placed
    /// as its sibling at its position and size. reversehighlight turns it 180 degrees around Z.
    /// </summary>
    void createHighlight(RectTransform btnRect, bool reversehighlight)
    {
        if (highlight)
            Destroy(highlight);
        highlight = (GameObject)Instantiate(highlightPrefab);
        highlight.layer = btnRect.gameObject.layer;
        var hltr = highlight.GetComponent<RectTransform>();
        UnityHelper.setParent(hltr, btnRect.parent, true);
        hltr.position = btnRect.position;
        hltr.localScale = Vector3.one;
        hltr.setSize(btnRect.rect.size);
        if (reversehighlight)
            hltr.localRotation = Quaternion.Euler(0f, 0f, 180f);
    }

    /// <summary>
    /// Highlights an object without waiting for a click; DoPlay destroys the highlight after the
    /// step.
    /// </summary>
    void setIndicate(string path, bool reversehighlight)
    {
        setLetterBox(false);
        var go = GameObject.Find(path);
        if (!go)
        {
            Debug.LogError("setIndicate no object: " + path);
            CustomRaycaster.addAllowed(null);
            return;
        }
        var rTr = go.GetComponent<RectTransform>();
        createHighlight(rTr, reversehighlight);
    }

    /// <summary>
    /// Only a toggle turning on counts as the click.
    /// </summary>
    void OnToggleClicked(bool val)
    {
        if (val) OnBtnClicked();
    }

    /// <summary>
    /// Unsubscribes from the target before the callback runs, so later clicks on that control don't
    /// end another step. The highlight is hidden here and destroyed by DoPlay after the step.
    /// </summary>
    void OnBtnClicked()
    {
        CustomRaycaster.clearAllowed();
        if (waitingBtn)
        {
            waitingBtn.onClick.RemoveListener (OnBtnClicked);
            waitingBtn = null;
        }

        if (waitingToggle)
        {
            waitingToggle.onValueChanged.RemoveListener(OnToggleClicked);
            waitingToggle = null;
        }

        if (highlight)
            highlight.gameObject.SetActive (false);
        if (btnCallback != null)
        {
            btnCallback();
            btnCallback = null;
        }
    }

    /// <summary>
    /// Clicking the character in scLobby while nothing plays starts one of these entries at random
    /// as a tip.
    /// </summary>
    void OnTalkerClicked()
    {
        if (scene == "scLobby" && playing_tutorial == null)
            PlayRandom(true, "seolhatouch1", "seolhatouch2", "seolhatouch3", "seolhatouch4", "seolhatouch5");
    }

    /// <summary>
    /// Scales both bars to full size to show them, or to zero Y to hide them, over
    /// letterboxScaleTime. Running tweens are stopped first so opposite requests don't overlap.
    /// </summary>
    void setLetterBox(bool val)
    {
        if (letterbox == val)
            return;
        iTween.Stop(letterbox_top);
        iTween.Stop(letterbox_bottom);
        letterbox = val;
        Vector3 sc = letterbox ? Vector3.one : new Vector3(1f, 0f, 1f);
        iTween.ScaleTo(letterbox_top, sc, letterboxScaleTime);
        iTween.ScaleTo(letterbox_bottom, sc, letterboxScaleTime);
    }
}
