/*
 * Holds slot prefabs and a grid; initWindow has an empty body.
 */
using UnityEngine;

public class ExplorerWindow : MonoBehaviour {

	public GameObject emptySlot_prefab;
	public GameObject readySlot_prefab;
	public GameObject workingSlot_prefab;
	public GameObject slotGrid;

	public void initWindow(){
		
	}

}
