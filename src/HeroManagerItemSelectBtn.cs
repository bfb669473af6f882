/*
 * Item button that adds a selection highlight object to the base behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroManagerItemSelectBtn : HeroManagerItemBtn {


	public GameObject	selectImageObj;
}
