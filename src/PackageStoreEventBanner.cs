using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using ExitGames.Client.Photon;

public class PackageStoreEventBanner : MonoBehaviour
{
	public Image img;
	public Button btn;

    void Awake() {
        btn.onClick.AddListener(onClicked);
    }

	public void load(string url) {
        gameObject.SetActive(true);
	}

    IEnumerator doLoad(string url) {
		var www = new WWW(url);
        yield return www;

        // On a download error the coroutine stops, and the button and sprite keep their previous
        // state.
        if (!string.IsNullOrEmpty(www.error)) {
			yield break;
		}

        UnityHelper.setActive(btn, true);

        // The sprite spans the full texture rectangle with a centred pivot.
        img.sprite = Sprite.Create(
                www.texture, 
                new Rect(0, 0, www.texture.width, www.texture.height),
                Vector2.one * 0.5f);
	}

	public void onClicked() {
		Debug.Log ("pressed Store btn");
	}
}
