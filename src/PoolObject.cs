/*
 * Component that stores a prefab, its ObjectPool and IPoolObject callbacks.
 */
using UnityEngine;
using renmeTec;

internal class PoolObject : MonoBehaviour {
    public GameObject prefab;
    public ObjectPool pool;
    public IPoolObject[] poolCB;
}
