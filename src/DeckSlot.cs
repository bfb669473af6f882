/*
 * Deck slot component that looks up DeckWindow by object name on Start. Its item property returns
 * the first child under attachNode, or null when the slot holds nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DeckSlot : MonoBehaviour, IDropHandler {

	private DeckWindow deckWindow;
	private int slotIdx;

	public GameObject attachNode;

	public int SlotIdx{
		get { return slotIdx; }
		set { slotIdx = value; }
	}
	public GameObject item {
		get {
			if (attachNode.transform.childCount > 0) {
				return attachNode.transform.GetChild (0).gameObject;
			}
			return null;
		}
	}

	// Use this for initialization
	void Start () {
		deckWindow = GameObject.Find("DeckWindow").GetComponent<DeckWindow>();
	}

	public void OnDrop(PointerEventData eventData){
	}

	public void showHero(string idx){
	}

	public void showEmpty(){
	}
}
