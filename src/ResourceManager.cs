/*
 * Loads sprites, table text, sounds, effects and character prefabs from asset bundles, by file
 * name with any directory dropped. Text tables come from "table" or "tablelists"; effects and
 * characters go to numbered bundles chosen by a tag in the name. loadSound also builds a playing
 * audio object whose CSndInfo component destroys it once a non-looping clip has run its length.
 */
using System.IO;
using UnityEngine;

public static class ResourceManager
{
    public static Sprite loadSprite(string _bundle, string path) {
	    return AssetBundleManager.LoadSprite(_bundle, path);
	}

    public static TextAsset loadText(string path) {
	    return AssetBundleManager.LoadAsset<TextAsset>("table", Path.GetFileName(path), false);
    }

    public static TextAsset loadTextCsv(string path) {
	    return AssetBundleManager.LoadAsset<TextAsset>("tablelists", Path.GetFileName(path), false);
    }


    /// <summary>
    /// Returns null and logs when the clip is not in the sound bundle; otherwise the returned
    /// object is already playing.
    /// </summary>
    public static GameObject loadSound(string _path, bool _loop = false) {
        string assetName = Path.GetFileName(_path);
        AudioClip sound = AssetBundleManager.LoadAsset<AudioClip>("sound", assetName, false);
	    if (sound == null) {
		    Debug.Log("ERROR: loadSound Failed : " + assetName);
		    return null;
	    }
        


        GameObject _go = new GameObject();
	    _go.transform.position = new Vector3(0, 0, 0);
        _go.name = assetName;
        var _AudioSource = _go.AddComponent<AudioSource>();
        _AudioSource.clip = sound;
        // playOnAwake is off so playback starts only at the explicit Play call below, after the
        // loop and removal settings are in place.
        _AudioSource.playOnAwake = false;

        CSndInfo _soundInof = (CSndInfo)_go.GetComponent("CSndInfo");
        if (_soundInof == null)
            _soundInof = _go.AddComponent<CSndInfo>();


        // The object's own instance id marks which object played the sound.
        _soundInof.iID = _go.GetInstanceID();
        _soundInof.Index = 0;																// 인덱스만 초기화
        _soundInof.audiolength = _AudioSource.clip.length;									//  사운드 재생시간 저장
        if (_loop) {																		// 루프 되면 리무브 false
            _AudioSource.loop = true;
        }
        else {																		//	리무브 true로 하고 재생시간 입력
            _AudioSource.loop = false;
            // DeathTime is the clip length, so CSndInfo.Update counts it down each frame and
            // destroys the object when playback ends; looping sounds get no deadline and stay
            // until something else destroys them.
            _soundInof.DeathTime = _soundInof.audiolength;
            _soundInof.bRemove = true;
        }
        _AudioSource.Play();


        return _go;
    }


    /// <summary>
    /// Returns the effect asset as loaded; no instance is created here.
    /// </summary>
    static public GameObject loadEffect(string path) {
        var assetName = Path.GetFileName(path);
	    string bundle = "effect";

	    // The tag may appear anywhere in the file name and the first tag matched, in this order,
	    // picks the bundle: "effect7_fire" goes to effect7, while a name with no tag, or with
	    // "effect1_", stays in "effect".
	    if (assetName.Contains("effect2_"))
		    bundle = "effect2";
	    else if (assetName.Contains("effect3_"))
		    bundle = "effect3";
	    else if (assetName.Contains("effect4_"))
		    bundle = "effect4";
	    else if (assetName.Contains("effect5_"))
		    bundle = "effect5";
	    else if (assetName.Contains("effect6_"))
		    bundle = "effect6";
	    else if (assetName.Contains("effect7_"))
		    bundle = "effect7";
	    else if (assetName.Contains("effect8_"))
		    bundle = "effect8";
	    else if (assetName.Contains("effect9_"))
		    bundle = "effect9";
	    else if (assetName.Contains("effect10_"))
		    bundle = "effect10";
	    else if (assetName.Contains("effect11_"))
		    bundle = "effect11";
	    else if (assetName.Contains("effect12_"))
		    bundle = "effect12";
	    else if (assetName.Contains("effect13_"))
		    bundle = "effect13";
	    else if (assetName.Contains("effect14_"))
		    bundle = "effect14";
	    else if (assetName.Contains("effect15_"))
		    bundle = "effect15";
	    else if (assetName.Contains("effect16_"))
		    bundle = "effect16";
	    else if (assetName.Contains("effect17_"))
		    bundle = "effect17";
	    else if (assetName.Contains("effect18_"))
		    bundle = "effect18";
	    else if (assetName.Contains("effect19_"))
		    bundle = "effect19";

	    var go = AssetBundleManager.LoadAsset<GameObject>(bundle, assetName, false);

		return go;
	}
	
    /// <summary>
    /// Enemies and story characters share the hero lookup and its bundles.
    /// </summary>
    static internal GameObject loadEnemy(string path) {
        return ResourceManager.loadHero(path);
    }

    static public GameObject loadStoryCharacter(string path) {
        return ResourceManager.loadHero(path);
    }

    static internal GameObject loadHero(string path) {
        var assetName = Path.GetFileName(path);
	    string bundle = "battle";
        // Same tag rule as loadEffect: "b12_boss" matches "b12_" and loads from battle12, and a
        // name with no tag uses "battle".
        if (assetName.Contains("b2_"))
	        bundle = "battle2";
        else if (assetName.Contains("b3_"))
	        bundle = "battle3";
        else if (assetName.Contains("b4_"))
	        bundle = "battle4";
        else if (assetName.Contains("b5_"))
	        bundle = "battle5";
        else if (assetName.Contains("b6_"))
	        bundle = "battle6";
        else if (assetName.Contains("b7_"))
	        bundle = "battle7";
        else if (assetName.Contains("b8_"))
	        bundle = "battle8";
        else if (assetName.Contains("b9_"))
	        bundle = "battle9";
        else if (assetName.Contains("b10_"))
	        bundle = "battle10";
        else if (assetName.Contains("b11_"))
	        bundle = "battle11";
        else if (assetName.Contains("b12_"))
	        bundle = "battle12";
        else if (assetName.Contains("b13_"))
	        bundle = "battle13";
        else if (assetName.Contains("b14_"))
	        bundle = "battle14";
        else if (assetName.Contains("b15_"))
	        bundle = "battle15";
        else if (assetName.Contains("b16_"))
	        bundle = "battle16";
        else if (assetName.Contains("b17_"))
	        bundle = "battle17";
        else if (assetName.Contains("b18_"))
	        bundle = "battle18";
        else if (assetName.Contains("b19_"))
	        bundle = "battle19";

	    return AssetBundleManager.LoadAsset<GameObject>(bundle, assetName, false);
    }

}
