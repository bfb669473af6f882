/*
 * Shows a boss health fraction across three bar images by setting each bar's RectTransform x
 * scale: thirdGage fills over 0–34 percent, secondGage over 34–66 and the inherited gageObj over
 * 66–100. Each call scales the bar whose band holds the value, zeroes the bars above that band and
 * leaves the bars below as earlier calls set them.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossProgress : BaseProgress {

	public GameObject secondGage;
	public GameObject thirdGage;
	public Text bossNameLabel;
	public GameObject buffGridObj;

	void Start () {
		
	}

	override public void setProgressPercent(float percent){
		UnityEngine.Debug.Log ("input percent: "+percent);
		// The 0–1 input becomes a percent so the band limits can be written as 34 and 66.
		percent = percent * 100;
		UnityEngine.Debug.Log ("calc percent: " + percent);

		if (percent <= 34) {
			Vector3 firstScale = gageObj.GetComponent<RectTransform> ().localScale;
			firstScale.x = 0f;
			gageObj.GetComponent<RectTransform> ().localScale = firstScale;

			Vector3 secondScale = secondGage.GetComponent<RectTransform> ().localScale;
			secondScale.x = 0f;
			secondGage.GetComponent<RectTransform> ().localScale = secondScale;

			UnityEngine.Debug.Log ("third percent: " + percent);
			// Example: 0.2 gives 20, and 20 / 34 ≈ 0.59 of the third bar.
			float realPercent = percent / 34f;
			UnityEngine.Debug.Log ("real percent: " + realPercent);

			Vector3 thirdScale = thirdGage.GetComponent<RectTransform> ().localScale;
			thirdScale.x = realPercent;
			thirdGage.GetComponent<RectTransform> ().localScale = thirdScale;

		} else if (percent > 34 && percent <= 66) {
			Vector3 firstScale = gageObj.GetComponent<RectTransform> ().localScale;
			firstScale.x = 0f;
			gageObj.GetComponent<RectTransform> ().localScale = firstScale;

			UnityEngine.Debug.Log ("second percent: " + percent);
			// The middle band is 32 wide: 0.5 gives (50 − 34) / 32 = 0.5.
			float realPercent = (percent - 34) / 32;
			UnityEngine.Debug.Log ("real percent: " + realPercent);

			Vector3 secondScale = secondGage.GetComponent<RectTransform> ().localScale;
			secondScale.x = realPercent;
			secondGage.GetComponent<RectTransform> ().localScale = secondScale;

		} else if (percent > 66 && percent <= 100) {
			UnityEngine.Debug.Log ("first percent: " + percent);
			float realPercent = (percent - 66) / 34;
			UnityEngine.Debug.Log ("real percent: " + realPercent);

			Vector3 firstScale = gageObj.GetComponent<RectTransform> ().localScale;
			firstScale.x = realPercent;
			gageObj.GetComponent<RectTransform> ().localScale = firstScale;

		} else {
			// Values above 100 percent, or NaN, reach here and change no bar.
			UnityEngine.Debug.Log ("no percent: " + percent);
		}
	}
}
