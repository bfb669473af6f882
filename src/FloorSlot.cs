/*
 * Data holder: floor label, selection marker and floor index.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloorSlot :  MonoBehaviour {

	public Text floorLabel;
	public GameObject selectObj;

	public int floorIdx;

}
