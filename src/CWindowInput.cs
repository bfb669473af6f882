using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text input window (prefab/Window_input, coupon and account look-up). OK answers the typed text;
/// close answers an empty string, which the coupon caller ignores.
/// </summary>
public class CWindowInput : MonoBehaviour
{
    public Text m_text;
    public InputField m_input;
    public Button ok_button;
    public Button close_button;

    System.Action<string> m_callback;

    void Start()
    {
        ok_button.onClick.AddListener(pressedOkBtn);
        close_button.onClick.AddListener(pressedCloseBtn);
    }

    public void Show(string _msg, System.Action<string> _callback)
    {
        m_text.text = _msg;
        m_input.text = string.Empty;
        m_callback = _callback;
    }

    public void pressedOkBtn()
    {
        Close(m_input.text);
    }

    protected virtual string CloseReply { get { return string.Empty; } }

    public void pressedCloseBtn()
    {
        Close(CloseReply);
    }

    void Close(string _rt)
    {
        Destroy(gameObject);
        if (m_callback != null)
            m_callback(_rt);
    }
}
