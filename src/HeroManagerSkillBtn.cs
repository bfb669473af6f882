/*
 * Skill button with a level label; printLevel clears the label for levels of zero or below rather
 * than showing "Lv 0".
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroManagerSkillBtn : DefaultButton {
	public Text		levelLabel;
	public string   skillIdx;

	int level;
	public int Level
	{
		get { return level; }
		set { level = value; }
	}


	public void printLevel (int iLevel)
	{
		level = iLevel;
		if (level > 0)
			levelLabel.text = "Lv " + level;
		else
			levelLabel.text = string.Empty;
	}
}
