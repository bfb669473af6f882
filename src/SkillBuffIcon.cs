/*
 * Pairs a buff icon Image with its buff grid index.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillBuffIcon : MonoBehaviour {

	public Image iconImage;

	private int buffGridIdx;
	public int BuffGridIdx{get { return this.buffGridIdx;} set { this.buffGridIdx = value;} }

}
