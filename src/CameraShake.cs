using UnityEngine;

/// <summary>
/// Jitters a transform while shake is above zero, then puts it back at its resting position.
/// </summary>
public class CameraShake : MonoBehaviour
{
    // Transform of the camera to shake. Grabs the gameObject's transform
    // if null.
    public Transform camTransform;

    /// <summary>
    /// Counted down by deltaTime times decreaseFactor, so 1 with factor 2 lasts about half a
    /// second.
    /// </summary>
    public float shake = 0f;                    // How long the object should shake for.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1f;

    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        // The resting position is taken on each enable, so moving the camera while enabled but not
        // shaking is undone once the shake ends.
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (shake > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shake = 0f;
            // Runs every frame while idle, pinning the transform to originalPos.
            camTransform.localPosition = originalPos;
        }
    }
}
