using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Terms of service window (prefab/Window_term2) shown on first start. Agreeing answers "ok" and
/// closes the window; Logo waits until then.
/// </summary>
public class CWindowTerm2 : MonoBehaviour
{
    public Text m_text;
    public Button ok_button;

    System.Action<string> m_callback;

    void Start()
    {
        ok_button.onClick.AddListener(pressedOkBtn);
    }

    public void Show(string _msg, System.Action<string> _callback)
    {
        m_text.text = _msg;
        m_callback = _callback;
    }

    public void pressedOkBtn()
    {
        Destroy(gameObject);
        if (m_callback != null)
            m_callback("ok");
    }
}
