/*
 * Marker component that records which pool spawned an instance, so that ReturnObject can check
 * returns against it.
 */
using UnityEngine;

public class ShopScrollObject_pool : MonoBehaviour
{
    public ShopScrollObjectPool pool;
}
