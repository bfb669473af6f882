/*
 * Effect component that can destroy its own GameObject once EndTime seconds have accumulated, and
 * that can be reparented with its local position and scale reset.
 */
using UnityEngine;

public class BaseEffect : MonoBehaviour
{
    public string SkillIdx;
    public int SkillType;       // global or local skill
    
	private float accumTime = 0f;
	/// <summary>
	/// The default -1, or any negative value, disables the timed destroy; zero or more arms it.
	/// </summary>
	private float endTime = -1f;
	private bool isTimerOn = true;

    public float EndTime
    {
        get { return endTime; }
        set { endTime = value; }
    }

	/// <summary>
	/// Nothing here turns the timer back on, so after this call the effect stays until something
	/// else removes it.
	/// </summary>
	public void timerOff() {
		isTimerOn = false;
	}

	void Update() {
		if(isTimerOn && endTime >= 0f) {
			accumTime += Time.deltaTime;
			// Strictly greater: with EndTime 0.5 the object is destroyed on the first frame where
			// the accumulated time exceeds 0.5.
			if(accumTime > endTime) {
				Destroy(this.gameObject);
			}
		}
	}

	internal void AddTo(Transform parent)
	{
		UnityHelper.setParent(this.transform, parent, true);
		this.transform.localPosition = Vector3.zero;
		this.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	internal void AddTo(Transform parent, Vector3 localPos)
	{
		UnityHelper.setParent(this.transform, parent, true);
		this.transform.localPosition = localPos;
		this.transform.localScale = new Vector3(1f, 1f, 1f);
	}
}
