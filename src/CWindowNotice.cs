using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Notice window (prefab/Window_notice) for server broadcasts and closed contents. OK answers "0"
/// and closes the window.
/// </summary>
public class CWindowNotice : MonoBehaviour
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
            m_callback("0");
    }
}
