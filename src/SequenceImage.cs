/*
 * Pairs an icon Image with a battle index.
 */
using UnityEngine;
using UnityEngine.UI;


public class SequenceImage : MonoBehaviour {

	public Image iconImage;

	protected int battleIdx;
	public int BattleIdx{set { this.battleIdx = value;} get { return this.battleIdx;} }
	
}
