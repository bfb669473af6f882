using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message window with one OK button (prefab/Window_ok, Window_FakeScreen, Quest_ok); the notice
/// and terms windows are the same window. OK answers "0" and closes the window.
/// </summary>
public class CWindowOk : MonoBehaviour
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

    protected virtual string Reply { get { return "0"; } }

    public void pressedOkBtn()
    {
        Destroy(gameObject);
        // Many callers pass no callback.
        if (m_callback != null)
            m_callback(Reply);
    }
}
