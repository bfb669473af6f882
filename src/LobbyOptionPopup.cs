/*
 * This options popup shows and changes the sound, push and vibration settings. Start sets each
 * toggle group from the current state. The toggle handlers write user changes back: sound goes to
 * SoundManager's mute flags, and push and vibration go to PlayerPrefs through IsPush and
 * IsVibration.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LobbyOptionPopup : MonoBehaviour
{
	public Text gameVersionLabel;
	public Text memberNumberLabel;
	
	public GameObject bgmToggles;
	public GameObject effectToggles;
	public GameObject pushToggles;
	public GameObject vibrationToggles;

    /// <summary>
    /// IsPush reads PlayerPrefs on every get and refreshes the field, so the field only mirrors the
    /// stored value. A missing key defaults to 0, which means off, and the setter stores 1 or 0.
    /// </summary>
    private bool isPush;
    public bool IsPush
    {
        get
        {
            bool ret;
            int kanji = PlayerPrefs.GetInt("isPush", 0);
            if (kanji == 1)
            {
                isPush = true;
            }
            else
            {
                isPush = false;
            }
            ret = isPush;
            return ret;
        }
        set
        {
            this.isPush = value;
            PlayerPrefs.SetInt("isPush", value ? 1 : 0);
        }
    }

    /// <summary>
    /// IsVibration uses the same storage scheme as IsPush, under the key isVibration.
    /// </summary>
    private bool isVibration;
    public bool IsVibration
    {
        get
        {
            bool ret;
            int kanji = PlayerPrefs.GetInt("isVibration", 0);
            if (kanji == 1)
            {
                isVibration = true;
            }
            else
            {
                isVibration = false;
            }
            ret = isVibration;
            return ret;
        }
        set
        {
            this.isVibration = value;
            PlayerPrefs.SetInt("isVibration", value ? 1 : 0);
        }
    }

	private string gameVersion;
	
	public string GameVersion
	{
		get
		{
			return this.gameVersion;
		}
		set
		{
			this.gameVersion = value;
		}
	}

	private string memberNumber;
	
	public string MemberNumber
	{
		get
		{
			return this.memberNumber;
		}
		set
		{
			this.memberNumber = value;
		}
	}

	
	/// <summary>
	/// Each toggle group expects child 0 to be the on toggle and child 1 the off toggle. For sound,
	/// muted selects child 1; for push and vibration, true selects child 0.
	/// </summary>
	void Start()
	{
		if (SoundManager.instance.bgmMute)
		{
			bgmToggles.transform.GetChild(1).GetComponent<Toggle>().isOn = true;
		}
		else
		{
			bgmToggles.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
		}
		
		if (SoundManager.instance.effectMute)
		{
			effectToggles.transform.GetChild(1).GetComponent<Toggle>().isOn = true;
		}
		else
		{
			effectToggles.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
		}
		
		if (IsPush)
		{
			pushToggles.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
		}
		else
		{
			pushToggles.transform.GetChild(1).GetComponent<Toggle>().isOn = true;
		}
		
		if (IsVibration)
		{
			vibrationToggles.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
		}
		else
		{
			vibrationToggles.transform.GetChild(1).GetComponent<Toggle>().isOn = true;
		}
	}
	
	public void pressedCuponNumberBtn()
	{
	}
	
	public void pressedServiceCenterBtn()
	{
	}
	
	public void toggleBGMOnBtn(bool isOn)
	{
		Debug.Log("toggle bgm On btn : "+isOn);
		// The mute flag is stored as the inverse of the toggle state, so on means not muted.
		SoundManager.instance.bgmMute = !isOn;
		
		if (isOn)
		{
			SoundManager.instance.resumeBGM();
		}
		else
		{
			SoundManager.instance.StopBGM();
		}
	}
	
	public void toggleEffectSoundOnBtn(bool isOn)
	{
		Debug.Log("toggle effect On btn : "+isOn);
		SoundManager.instance.effectMute = !isOn;
	}
	
	public void toggleNoticeOnBtn(bool isOn)
	{
		this.IsPush = isOn;
	}
	
	public void toggleVibrationOnBtn(bool isOn)
	{
		this.IsVibration = isOn;
	}
}
