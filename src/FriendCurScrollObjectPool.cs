using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools friend row clones; each clone is tagged with the pool that made it.
/// </summary>
public class FriendCurScrollObjectPool : MonoBehaviour
{
	// The prefab that we are going to be pooling.
	public GameObject prefab;

	// A stack of any inactive clones of the prefab.
	// We'll add clones here when they get returned and
	// remove them when they get pulled from the pool.
	private Stack<GameObject> inactiveInstances = new Stack<GameObject>();

	// Return an instance of the prefab from the pool.
	// This method works just like Instantiate.
	public GameObject GetObject()
	{
		GameObject spawnedGameObject;

		// If there are any inactive instances of the prefab
		// available, then we'll use the last one to spawn.
		if (inactiveInstances.Count > 0)
		{
			// Pop the inactive instance off the top of the stack.
			spawnedGameObject = inactiveInstances.Pop();
		}
		// If there are no available instances, we'll create a new one.
		else
		{
			spawnedGameObject = GameObject.Instantiate(prefab);

			// Attach a component to the spawned clone that references
			// this pool. That will be needed in order to
			// return it to this pool.
			FriendCurScrollObject_pool poolMember = spawnedGameObject.AddComponent<FriendCurScrollObject_pool>();
			poolMember.pool = this;
		}

		// Lets remove the clone from this object so we don't
		// accidentally destroy it when we destroy this pool.
		spawnedGameObject.transform.SetParent(null);

		// Finally, we'll make the clone active before returning it.
		spawnedGameObject.SetActive(true);
		return spawnedGameObject;
	}

	// Return a clone back to the pool when we are done with it.
	public void ReturnObject(GameObject toReturn)
	{
		// First we need to make sure that the prefab the object is
		// trying to return is one that we are pooling and not some other
		// random object, so we'll read the clone's pool component.
		FriendCurScrollObject_pool poolMember = toReturn.GetComponent<FriendCurScrollObject_pool>();
		// Only clones tagged with this pool are reused; anything else is destroyed at once.
		if (poolMember != null && poolMember.pool == this)
		{
			// Now we just deactivate the clone and push it onto the
			// stack of inactive instances so that it can be spawned later.
			toReturn.transform.SetParent(transform);
			toReturn.SetActive(false);
			inactiveInstances.Push(toReturn);
		}
		else
		{
			Debug.LogWarning("" + toReturn.name + " was returned to a pool it wasn't spawned from! Destroying.");
			DestroyImmediate(toReturn);
		}
	}
}
