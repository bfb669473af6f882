using UnityEngine;

// This script is attached to all objects we spawn with the pool
// We want to have this variable initialized to null and the attach the pool.
// This way we can dinamically store our objects and choose wether it should be pooled or Destroyed
public class RaidFriendScrollObject_pool : MonoBehaviour {
	/// <summary>
	/// Set by the pool that made the object, so it can be recognised when returned.
	/// </summary>
	public RaidFriendScrollObjectPool pool;	
}
