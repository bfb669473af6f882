/*
 * Recycles list element instances. GetObject pops an inactive instance, or instantiates the prefab
 * and tags it with a marker pointing back to this pool, then detaches and activates it.
 * ReturnObject parks a tagged instance, deactivated, under the pool's transform for reuse. It
 * destroys an instance with no marker or one from another pool.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池
/// </summary>

public class PStoreScrollObjectPool : MonoBehaviour
{
    public GameObject prefab;

    //非活动物件池
    Stack<GameObject> inactiveInstances = new Stack<GameObject>();

    public GameObject GetObject()
    {
        GameObject spawnedObject;

        //池中已有对象则复用
        if (inactiveInstances.Count > 0)
        {
            spawnedObject = inactiveInstances.Pop();
        }
        //指定预制则新建
        else
        {
            spawnedObject = (GameObject)Instantiate(prefab);
            PStoreScrollObject_pool pooledObject = spawnedObject.AddComponent<PStoreScrollObject_pool>();
            pooledObject.pool = this;
        }

        spawnedObject.transform.SetParent(null);
        spawnedObject.SetActive(true);
        return spawnedObject;
    }

    public void ReturnObject(GameObject toReturn)
    {
        PStoreScrollObject_pool pooledObject = toReturn.GetComponent<PStoreScrollObject_pool>();
        // Only instances created by this pool carry a marker whose pool field is this one.
        if (pooledObject != null && pooledObject.pool == this)
        {
            toReturn.transform.SetParent(transform);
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
