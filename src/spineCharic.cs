using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

//we focus to the object(skeleton), not main script. so isn't singleton
public class SpineCharic : MonoBehaviour {
    public int index;
    public SkeletonGraphic skeleton;
    public System.Action<string> callback_func;
    private Coroutine end_routine;
   
    // Use this for initialization
    void Awake () {
        skeleton = transform.GetComponent<SkeletonGraphic>();
    }
	
	void Start () {
        
    }

    /// <summary>
    /// Each call replaces the stored callback and cancels the earlier animation's pending timer.
    /// </summary>
    public void SetAnimation(string _animation, bool _loop, System.Action<string> _callback) {
        //get callback func
        callback_func = _callback;
        
        //start animation
        skeleton.AnimationState.SetAnimation(0, _animation, _loop);
        
        //start timer func. for check end of animation
        Spine.Animation _anim = skeleton.SkeletonData.FindAnimation(_animation);
        // The end is detected with a timer based on the clip's duration, not a Spine event. A
        // looping clip still reports "end" once, after its first cycle, and FindAnimation returns
        // null for an unknown name.
        if (end_routine != null) {
            StopCoroutine(end_routine);
        }
        end_routine = StartCoroutine(OnEndAnimation(_anim.Duration));
    }

    private IEnumerator OnEndAnimation(float _time) {
        yield return new WaitForSeconds(_time);
        if (callback_func != null) {
            callback_func("end");
        }
    }
}
