using UnityEngine;

/// <summary>
/// Marker tying a clone to the pool that created it.
/// </summary>
public class FriendCurScrollObject_pool : MonoBehaviour
{
	// The pool that created this clone.
	public FriendCurScrollObjectPool pool;
}
