/*
 * Holds a slot type number on a component; it has no behavior of its own.
 */
using UnityEngine;

public class SlotTab : MonoBehaviour {

    public int slotType;
	public SlotTab()
	{

	}
}
