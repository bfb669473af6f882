using UnityEngine;

/// <summary>
/// Holds only empty Start and Update.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MoviePlayer : MonoBehaviour {



	// Use this for initialization
	void Start () {
	

	}
	
	// Update is called once per frame
	void Update () {


	}
}
