/*
 * Tags a pooled row with the FriendReqScrollObjectPool that spawned it.
 */
using UnityEngine;

public class FriendReqScrollObject_pool : MonoBehaviour
{
    public FriendReqScrollObjectPool pool;
}
