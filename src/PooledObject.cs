/*
 * Unity component carrying one public SimpleObjectPool reference for other code to set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PooledObject : MonoBehaviour {

	public SimpleObjectPool pool;
    }
