/*
 * Empty component; Start and Update have no body.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReadyExplorer : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
