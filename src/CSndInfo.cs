using UnityEngine;

/// <summary>
/// Per-sound bookkeeping attached by loadSound; Update removes one-shot sounds after their length.
/// </summary>
public class CSndInfo : MonoBehaviour {

	public int iID;							//	어떤 개체 Gameobject가 재생시킨 Sound인지 확인하기 위함
	public bool bLoop;						//  음악, 루프 되는 음악
	public bool bRemove;					//  재생시간 부여할 음악
	public float DeathTime;					//  재생시간 부여할 음악의 재생시간
	public int Index;						//	몇번째 Sound인지 구분하기 위함
	public float audiolength;				//  재생하는 사운드의 길이 저장

	void Awake () {

	}

	// Update is called once per frame
	void Update () {						//  재생시간 있는 음악 체크  

        if (bRemove)
        {
	        // Counts down by frame time, so a paused time scale also pauses removal.
	        DeathTime -= Time.deltaTime;
            if (DeathTime <= 0.0f)
            {
	            Destroy(gameObject);
            }
        }
    }
}
