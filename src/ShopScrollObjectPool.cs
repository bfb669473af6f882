using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out and takes back instances of one prefab; returned instances are kept inactive under
/// this object and reused before any new one is made.
/// </summary>
public class ShopScrollObjectPool : MonoBehaviour
{
    public GameObject prefab;

    Stack<GameObject> inactiveInstances = new Stack<GameObject>();

    public GameObject GetObject()
    {
        GameObject spawnedGameObject;

        // If there is an inactive instance of the prefab ready to Reuse, then Reuse it
        if (inactiveInstances.Count > 0)
        {
			spawnedGameObject = inactiveInstances.Pop();
        }
        else // Otherwise, create a new instance
        {
			// New instances get a back-link component so ReturnObject can tell they came from this
			// pool.
			spawnedGameObject = Instantiate(prefab);

            // Add a component to link the pooled object back to its pool
            var pooledObject = spawnedGameObject.AddComponent<ShopScrollObject_pool>();
            pooledObject.pool = this;
        }

        // Put the instance in the root of the scene and enable it
        spawnedGameObject.transform.SetParent(null);
        spawnedGameObject.SetActive(true);

        return spawnedGameObject;
    }

    public void ReturnObject(GameObject toReturn)
    {
        // Only objects that carry a back-link to this exact pool are stacked; anything else is
        // destroyed rather than kept.
        var pooledObject = toReturn.GetComponent<ShopScrollObject_pool>();

        // if the instance has a PooledObject component, it's from a pool
        if (pooledObject != null && pooledObject.pool == this)
        {
            // Make the object a child of the pool's GameObject
            toReturn.transform.SetParent(transform);
            // Disable it
            toReturn.SetActive(false);
            // Add it to the stack of inactive instances, for faster retrieval than List<T>
            inactiveInstances.Push(toReturn);
		}
        else
        {
            Debug.LogWarning(toReturn.name + " was returned to a pool it wasn't spawned from! Destroying.");
            // DestroyImmediate removes the object at once, so the caller must not touch it after
            // returning it here.
            DestroyImmediate(toReturn);
        }
    }
}
