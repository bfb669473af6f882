using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pool for a single prefab. New instances get a MessageScrollObject_pool marker that points back
/// here, so returns can be checked.
/// </summary>
public class MessageScrollObjectPool : MonoBehaviour 
{
	public GameObject prefab;

	/// <summary>
	/// Last in, first out: the most recently returned instance is reused first.
	/// </summary>
	private Stack<GameObject> inactiveInstances = new Stack<GameObject>(); //keep track of the current pool

	//used to take an object from the pool
	public GameObject GetObject()
	{
		GameObject spawnedGameObject;
		if (inactiveInstances.Count > 0) 
        {
            spawnedGameObject = inactiveInstances.Pop();  //grab the last object in our pool
		} 
        else //if we don't have any objects in our pool create a new one
        {
            spawnedGameObject = GameObject.Instantiate(prefab) as GameObject;

            // Added only at creation; instances popped from the stack keep their marker.
            var kGameObject = spawnedGameObject.AddComponent<MessageScrollObject_pool>();
            kGameObject.pool = this;
        }
		
		spawnedGameObject.transform.SetParent (null); //unparent it from this object
		spawnedGameObject.SetActive(true); //allow the game object to show up

		return spawnedGameObject;
	}
	
	//use this method to put the item back in the pool instead of destroying it
	public void ReturnObject(GameObject toReturn)
	{
		MessageScrollObject_pool _object = toReturn.GetComponent<MessageScrollObject_pool>();

		// Objects with no marker, or with another pool's marker, are destroyed immediately rather
		// than pushed.
		if (_object != null && _object.pool == this) 
        {
			toReturn.transform.SetParent(this.transform); //set its parent to this so it isn't floating in space
			toReturn.SetActive(false); //deactivate it so it disappears

			inactiveInstances.Push(toReturn); //put it into our list of unused instances
		}
        else 
        {
			Debug.LogWarning(toReturn.name + " was returned to a pool it wasn't spawned from! Destroying.");
			DestroyImmediate(toReturn);
		}
	}
}

public class MessageScrollObject_pool : MonoBehaviour 
{
	public MessageScrollObjectPool pool;
}
