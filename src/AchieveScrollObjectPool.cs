using UnityEngine;
using System.Collections.Generic;

// ObjectPool은 내부에 비활성화 상태의 오브젝트를 만들고 요청에 따라 오브젝트를 제공하거나 다시 돌려받는 역할을 한다. 
// 그리고 요청이 왔을 때 비활성화 상태인 오브젝트가 내부에 존재하지 않는다면, 
// 새로운 오브젝트를 만들어서 제공하고, 새로 만들어진 오브젝트는 이 오브젝트풀에 속하도록 모듈화를 해주었다.

public class AchieveScrollObjectPool : MonoBehaviour
{
    public GameObject prefab;	// 이 ObjectPool이 관리하는 오브젝트의 원본(1개)
    /// <summary>
    /// Holds the inactive instances ready for reuse. Last returned is first reused.
    /// </summary>
    private Stack<GameObject> inactiveInstances = new Stack<GameObject>();	// 비활성화된 오브젝트를 저장해두는 스택

    public GameObject GetObject()   // 새로운 오브젝트를 요청하는 함수
    {
        GameObject spawnedGameObject;   // 제공할 오브젝트

        // 새로운 오브젝트를 요청받았을 때, 꺼내 쓸수 있는 오브젝트가 들어있는지 확인한다
        if (inactiveInstances.Count > 0)    // 이미 만들어진 오브젝트가 있을 경우
        {
            // 만들어진 오브젝트를 꺼내서 사용한다
            spawnedGameObject = inactiveInstances.Pop();
        }
        else //최초 생성 시
        {
            // 비활성 오브젝트가 없을 경우, 새로 만들어서 준다
            spawnedGameObject = Instantiate(prefab);
            // 오브젝트가 본인의 풀을 들고 있도록 추가해 준다
            AchieveScrollObject_pool pooledObject = spawnedGameObject.AddComponent<AchieveScrollObject_pool>();
            // Tags the new instance with its owning pool so ReturnObject can tell it belongs here.
            pooledObject.pool = this;
        }

        // The caller is expected to reparent the entry after this call.
        spawnedGameObject.transform.SetParent(null); // 씬의 루트로 이동, 모든 활성화 오브젝트는 씬의 root에 놓이게 처리한다 (클릭 이벤트 등의 설정 때문)
        spawnedGameObject.SetActive(true); // 오브젝트 활성화

        return spawnedGameObject;
    }

    public void ReturnObject(GameObject toReturn)
    {
        // 본인이 풀을 들고 있는지 체크
        AchieveScrollObject_pool pooledObject = toReturn.GetComponent<AchieveScrollObject_pool>();
        // Only objects that this pool spawned go back on the stack. Anything else is destroyed
        // immediately.
        if (pooledObject != null && pooledObject.pool == this)
        {
            // 이제 임무완수 했으니 됐어. 들어가
            toReturn.transform.SetParent(transform);
            toReturn.SetActive(false);

            // 다시 사용하기 쉽도록 Stack에 Push
            inactiveInstances.Push(toReturn);
        }
        else {
            Debug.LogWarning(toReturn.name + " was returned to a pool it wasn't spawned from! Destroying.");
            DestroyImmediate(toReturn);
        }
    }
}
