using UnityEngine;

/// <summary>
/// 对象池对象
/// </summary>

public class PStoreScrollObject_pool : MonoBehaviour {
    /// <summary>
    /// Set by the pool that instantiated this object and checked when it is returned.
    /// </summary>
    public PStoreScrollObjectPool pool;
}
