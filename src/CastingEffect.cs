/*
 * Fills a skill-casting display. It sets the skill name and, when one is given, the description,
 * then instantiates the hero's model under imageNode at the origin with unit scale.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CastingEffect : MonoBehaviour
{
	public Transform imageNode;
	public Text skillName;
	public Text skillDesc;
	
	public void init( string heroIdx, string skillName, string skillDesc)
	{
		this.skillName.text = skillName;
		// An empty skillDesc leaves whatever text the description component already holds
		// unchanged.
		if(skillDesc != string.Empty) {
			this.skillDesc.text = skillDesc;
		}
        
        List<string> lineList= GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, heroIdx);

        // Column 3 of the hero's data line is the resource name passed to loadHero, so the line
        // needs at least four entries.
        string resName = lineList[3];
		GameObject itemObj = ResourceManager.loadHero(resName);
		GameObject mainObj = GameObject.Instantiate(itemObj) as GameObject;
		UnityHelper.setLayer( LayerMask.NameToLayer("Default"), mainObj);
		mainObj.transform.SetParent(imageNode);
        mainObj.transform.localPosition = Vector3.zero; 
        mainObj.transform.localScale = Vector3.one;
	}

}
