/*
 * Keeps this component's GameObject alive across scene loads, from Awake onward.
 */
using UnityEngine;

public class DDOL : MonoBehaviour
{


	void Awake()
	{
		DontDestroyOnLoad(this );
	}
}
