/*
 * Recycles friend-request row GameObjects through a stack of inactive instances. GetObject reuses
 * a stored row or instantiates prefab and tags it with a FriendReqScrollObject_pool that names
 * this pool. ReturnObject only keeps rows that carry that tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FriendReqScrollObjectPool : MonoBehaviour
{
    public GameObject prefab;

    private Stack<GameObject> inactiveInstances = new Stack<GameObject>();

    //-------------------------------------------------------
    public GameObject GetObject()
    {
        GameObject spawnedGameObject;
        if (inactiveInstances.Count > 0)
        {
            spawnedGameObject = inactiveInstances.Pop();
        }
        else
        {
            spawnedGameObject = (GameObject)Instantiate(prefab);
            FriendReqScrollObject_pool pooledObject = spawnedGameObject.AddComponent<FriendReqScrollObject_pool>();
            pooledObject.pool = this;
        }
        spawnedGameObject.transform.SetParent(null);
        spawnedGameObject.SetActive(true);
        return spawnedGameObject;
    }

    public void ReturnObject(GameObject toReturn)
    {
        FriendReqScrollObject_pool pooledObject = toReturn.GetComponent<FriendReqScrollObject_pool>();
        // Rows with no tag, or tagged by another pool, are destroyed right away instead of being
        // stacked.
        if (pooledObject != null && pooledObject.pool == this)
        {
            toReturn.transform.SetParent(this.transform);
            toReturn.SetActive(false);
            inactiveInstances.Push(toReturn);
        }
        else
        {
            Debug.LogWarning(toReturn.name + " was returned to a pool it wasn't spawned from! Destroying.");
            DestroyImmediate(toReturn);
        }
    }
}
