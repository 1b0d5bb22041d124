/*
 * Persists across scenes and calls a static Android Java method: acquire at start and on resume,
 * release when the app pauses.
 */
using UnityEngine;

public class KeepAppOn : MonoBehaviour 
{
    AndroidJavaClass keepOn;

    void Awake() 
    {
	    DontDestroyOnLoad(gameObject);
	    keepOn = new AndroidJavaClass("com.tb.keepappon.KeepAppOnUnity");
        Acquire();
    }

    void Acquire()
    {
        keepOn.CallStatic("acquire");
    }

    void Release()
    {
        keepOn.CallStatic("release");
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus)
        {
            Release();
        }
        else
        {
            Acquire();
        }
    }
}
