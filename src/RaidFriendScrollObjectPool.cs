using UnityEngine;
using System.Collections;
using System.Collections.Generic; // Needed when using List and Stack

//This class handles all the objects that we are going to Instantiate in our ScrollList
//If we used Destroy everytime, we would lose performance within our app nad generate garbage 
//(so the Garbage Collector would be called and leaving spikes in our app's performance)
//The Object Pool will only create new Objects if there are not inactive instances
//If we are removing buttons from the Canvas we have to disable it and set its parent to be the Object Pool's transform
//If we are adding Buttons to the Canvas we just get them from the Object Pool
public class RaidFriendScrollObjectPool : MonoBehaviour {
	public GameObject prefab; // The object type that we are going to store
	/// <summary>
	/// LIFO: the most recently returned row is the first reused.
	/// </summary>
	private Stack<GameObject> inactiveInstances = new Stack<GameObject>(); // Where our inactive instances will be stored
	
	public GameObject GetObject()
	{
		GameObject spawnedObject; // To avoid spawning objects everytime we instantiate one ...
		
		// It will check if we have any object previously pushed into the Stack (LIFO stack - pop or push the last instance introduced)
		if (inactiveInstances.Count > 0)
		{
			spawnedObject = inactiveInstances.Pop(); //Get the last instance in the inactiveInstancesStack and return it to the Scrollist
		}
		else //If we don't have any inactiveInstances we create a new one and and link the object to the pool
		{
			spawnedObject = (GameObject)Instantiate(prefab);
			RaidFriendScrollObject_pool pooledObject = spawnedObject.AddComponent<RaidFriendScrollObject_pool>();
			pooledObject.pool = this;
		}
		
		// Detached here; the caller gives it a parent.
		spawnedObject.transform.SetParent(null);
		spawnedObject.SetActive(true);
		return spawnedObject;
	}
	
	public void ReturnObject(GameObject toReturn)
	{
		RaidFriendScrollObject_pool pooledObject = toReturn.GetComponent<RaidFriendScrollObject_pool>(); // Get the object we want to return and get its Poolable Object
		
		// Only objects made by this pool are kept; anything else is destroyed at once.
		if (pooledObject != null && pooledObject.pool == this) // Check if we have to return it to the Pool or destroy it
		{
			toReturn.transform.SetParent(transform); // Add it to the Poll and disable it
			toReturn.SetActive(false);
			inactiveInstances.Push(toReturn);
		}
		else //If the Poll wasn't set, it was not spawned by the pool
		{
			Debug.LogWarning(toReturn.name + " was returned to a pool it wasn't spawned from! Destroying.");
			DestroyImmediate(toReturn); // We would return it to the pool, but it wasn't set, the object wasn't spawned from the pool so we destroy it
		}
	}
}
