/*
 * Shows a hero icon for a stored index. printIconImage looks up the hero info row whose key is
 * IconIdx as text and sets iconImage from that row's fifth field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class LobbyIconToggleBtn : MonoBehaviour
{
	public Image iconImage;
	
	private int iconIdx;
	public int IconIdx
	{
		get
		{
			return iconIdx;
		}
		set
		{
			this.iconIdx = value;
		}
	}
	
	public void printIconImage()
	{
		string iconName = string.Empty;
		List<string> keyInfo = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, iconIdx.ToString());
		// IconIdx 12 looks up key "12", and that row must have at least five fields because index
		// 4 is read.
		iconName = keyInfo[4];
		ImageHelper.setIconImage(iconImage, iconName);
	}
}
