/*
 * Pops up a panel on Setup and hides it again when closed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using ExitGames.Client.Photon;

public class PvpReward : MonoBehaviour {

	public void Setup() {
		gameObject.SetActive(true);
	}

	void Update () {

	}

	public void OnClick_close() {
		gameObject.SetActive(false);
	}
}
