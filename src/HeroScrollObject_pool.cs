/*
 * Marker naming the pool that created this object.
 */
using UnityEngine;

public class HeroScrollObject_pool : MonoBehaviour {

    public HeroScrollObjectPool pool;

}
