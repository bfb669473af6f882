using UnityEngine;

// 하나의 속성(pool) 만을 갖고 있는 클래스이다
// 이 클래스는 GameObject를 Pooling을 하기 위해 사용하는 클래스로, 생성된 오브젝트가 속한 풀을 기억한다.
public class AchieveScrollObject_pool : MonoBehaviour
{
    /// <summary>
    /// Set by the pool that spawned this object and checked when the object is returned.
    /// </summary>
    public AchieveScrollObjectPool pool;    //  이 오브젝트가 속한 풀
}
