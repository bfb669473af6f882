using UnityEngine;
using UnityEngine.UI;

using System;

public class NicknamePopup : MonoBehaviour
{
    public BasePopup popupNode;

    public InputField nickNameField;
    public Text nickNameLabel;
    public Text noticeLabel;

    public Text testLabel;

    public System.Action callback;

    private DateTime lastVerClickedTime;
    private int verClickCount = 0;

    void Start()
    {
        // In the editor, every preference is cleared each time this popup starts.
#if UNITY_EDITOR
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
#endif

        Button btnVer = testLabel.gameObject.AddComponent<Button>();
        btnVer.onClick.AddListener(onVerClicked);

        noticeLabel.gameObject.SetActive(false);
    }

    public void pressedMakeBtn()
    {
    }

    /// <summary>
    /// Five taps on the version label, each less than 1 second after the previous one, clear the
    /// preferences. A slower tap starts the count again at 1.
    /// </summary>
    void onVerClicked()
    {
        DateTime now = System.DateTime.Now;
        double elapsedTime = (now - lastVerClickedTime).TotalSeconds;
        if(elapsedTime < 1.0)
        {
            verClickCount++;
            // After five taps, every further fast tap clears them again.
            if (verClickCount >= 5)
            {
                PlayerPrefs.DeleteAll();
                PlayerPrefs.Save();
                Toast.Show("Option Cleared");
            }
        }
        else
        {
            verClickCount = 1;
        }
        lastVerClickedTime = now;
    } 
}
