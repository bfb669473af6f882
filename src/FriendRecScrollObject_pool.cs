/*
 * Tags a pooled row with the FriendRecScrollObjectPool that spawned it.
 */
using UnityEngine;

public class FriendRecScrollObject_pool : MonoBehaviour
{
    public FriendRecScrollObjectPool pool;
}
