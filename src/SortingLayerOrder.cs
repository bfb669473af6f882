/*
 * When it starts, applies the configured sorting layer and order to this object's particle system
 * renderer, setting where the particles draw among other sorted renderers.
 */
using UnityEngine;

public class SortingLayerOrder : MonoBehaviour
{

    public string sortingLayerName;
    public int sortingOrder;
	// Use this for initialization
	void Start ()
    {
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayerName;
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = sortingOrder;
    }
}
