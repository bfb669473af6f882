/*
 * Reuses hero list objects through a stack of inactive instances. Each new instance gets a
 * HeroScrollObject_pool marker naming this pool, which ReturnObject checks before taking an object
 * back.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroScrollObjectPool : MonoBehaviour {

    public GameObject prefab;

    private Stack<GameObject> inactiveInstances = new Stack<GameObject>();


    public GameObject GetObject()
    {

        GameObject spawnedGameObject;


        
        if (inactiveInstances.Count > 0)
        {

            spawnedGameObject = inactiveInstances.Pop();
        }

        else
        {
          

            spawnedGameObject = (GameObject)GameObject.Instantiate(prefab);


            HeroScrollObject_pool pooledObject = spawnedGameObject.AddComponent<HeroScrollObject_pool>();
            pooledObject.pool = this;

            }

        


        // Handed out detached and active; the caller must reparent it.
        spawnedGameObject.transform.SetParent(null);
		spawnedGameObject.SetActive (true);
        return spawnedGameObject;

    }


    public void ReturnObject(GameObject toReturn)
    {

        HeroScrollObject_pool pooledObject = toReturn.GetComponent<HeroScrollObject_pool>();



        // Objects without this pool's marker are destroyed immediately, not stored.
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
