/*
 * Persists across scenes; H toggles cursor visibility and L toggles cursor lock, both on key
 * release.
 */
using UnityEngine;

public class LockCursor : MonoBehaviour 
{
	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if(Input.GetKeyUp(KeyCode.H))
		{
			Screen.showCursor = !Screen.showCursor;
		}

		if(Input.GetKeyUp(KeyCode.L))
		{
			Screen.lockCursor = !Screen.lockCursor;
		}
	}
}
