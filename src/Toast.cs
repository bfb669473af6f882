/*
 * Shows short floating messages. The static Show uses a single Toast, found or created on demand
 * from the prefabs/toast resource. Each call clones the template Text msg with the template's
 * size, scale and local position. It tweens the clone by addpos after waitduration and destroys it
 * when the tween ends. Start registers the scene's Toast as the instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour
{
    // Test 용.
    public Text msg;
    public string testmsg;
    public bool test = false;

    public static Toast _instance;


    public Vector3 addpos = new Vector3(0, -500, 0);
    public iTween.EaseType easetype = iTween.EaseType.easeOutQuad;
    public float duration = 3f;
    public float waitduration = 1f;

    /// <summary>
    /// 텍스트를 표시한다.
    /// </summary>
    /// <param name="txt"></param>
    public static void Show(string txt, Transform _parent = null)
    {
        instance.DoShow(txt, _parent);
    }


    public static Toast instance
    {
        get
        {
            // Unity's bool conversion treats a destroyed Toast as missing, so a new prefab is
            // loaded in that case too.
            if (!_instance)
            {
                _instance = Instantiate(Resources.Load<GameObject>("prefabs/toast")).GetComponent<Toast>();
            }

            return _instance;
        }
    }

    public void DoShow(string txt, Transform _parent = null)
	{
        Text msgobj = Instantiate(msg.gameObject).GetComponent<Text>();
        if( _parent == null )
        {
            // With no parent given, the clone sits under the toast object itself.
            msgobj.transform.SetParent(transform);
        }
        else
        {
            msgobj.transform.SetParent(_parent);
        }

        RectTransform rt = msgobj.GetComponent<RectTransform>();
        RectTransform msgrt = msg.GetComponent<RectTransform>();

        rt.setSize(msgrt.rect.size);
        rt.localScale = msgrt.localScale;
        rt.localPosition = msgrt.localPosition;
        msgobj.text = txt;

        // With the defaults, the message rests for 1 s, then moves 500 units down over 3 s. It is
        // destroyed at 1 + 3 = 4 s, as the tween ends.
        iTween.MoveAdd(msgobj.gameObject, iTween.Hash("amount", addpos, "time", duration, "easetype", easetype.ToString(), "delay", waitduration));
        Destroy(msgobj.gameObject, waitduration + duration);
    }


    // Use this for initialization
    void Start()
    {
        _instance = this;
    }

    // Update is called once per frame
    void Update()
    {

        // test is cleared after one Show, so each time it is set in the Inspector one message
        // appears.
        if (test)
        {
            Show( testmsg );

            test = false;
        }
    }
}
