/*
 * Shows a hero's portrait, level and star row on a button.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroManagerHeroBtn : MonoBehaviour {
	public Image		heroImage;
	public GameObject	starImg_prefab;
	public GameObject	starGridObj;
	public Text 		levelLabel;

	int level;
	public int Level
	{
		get { return level; }
		set { level = value;  }
	}



	public void printLevel (int iLevel)
	{
		level = iLevel;
		levelLabel.text = "Lv " + level;
	}


	public void printHeroImage (string imageName)
	{
		ImageHelper.setIconImage (heroImage, imageName);
	}


	public void printStar (int iStar)
	{
		// Adds iStar star copies under starGridObj without clearing earlier ones, so a second call
		// lengthens the row; zero or less adds none.
		for (int i = 0; i < iStar; i++) {
			GameObject starObj = Instantiate (starImg_prefab) as GameObject;
			UnityHelper.setParent (starObj.transform, starGridObj.transform);
			starObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		}
	}
}
