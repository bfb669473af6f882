using UnityEngine;

/// <summary>
/// AudioSource is required on the same object.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MovieLogo : MonoBehaviour {

	public AudioSource audio;

	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
