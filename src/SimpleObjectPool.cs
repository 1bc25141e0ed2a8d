/*
 * GetObject instantiates prefab anew on each call and attaches a PooledObject pointing back to
 * this pool.
 */
using UnityEngine;

public class SimpleObjectPool : MonoBehaviour
{
	public GameObject prefab;

	public GameObject GetObject()
	{
		GameObject spawnedGameObject = Instantiate(prefab);
		spawnedGameObject.AddComponent<PooledObject>().pool = this;
		return spawnedGameObject;
	}
}
