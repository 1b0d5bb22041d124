/*
 * Fades its renderer's material alpha in a straight line. Fade activates the object and sets the
 * starting alpha; Update then moves alpha over the given time and deactivates the object when the
 * time runs out.
 */
using UnityEngine;

public class FadeController : MonoBehaviour 
{
	new private Renderer renderer;
	private FadeState fadeState;
	private float fadeTime;
	private float currTime;

	void Awake()
	{
		renderer = GetComponent<Renderer>();
	}

	/// <summary>
	/// fadeIn starts opaque at alpha 1 and clears to 0, while fadeOut goes from 0 to 1; e.g. with
	/// time 2, after 0.5 s relativeTime is 0.25, so fade-in alpha is 0.75.
	/// </summary>
	public void Fade(bool fadeIn, float time)
	{
		gameObject.SetActive(true);
		fadeTime = time;
		currTime = 0f;
		fadeState = fadeIn ? FadeState.fadeIn : FadeState.fadeOut;

		Color buff = renderer.material.color;
		if(fadeState == FadeState.fadeIn)
		{
			buff.a = 1f;
		}
		else
		{
			buff.a = 0f;
		}
		renderer.material.color = buff;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(fadeState != FadeState.none)
		{
			float relativeTime = currTime / fadeTime;
			Color buff = renderer.material.color;
			if(fadeState == FadeState.fadeIn)
			{
				buff.a = 1f - relativeTime;
			}
			else
			{
				buff.a = relativeTime;
			}
			renderer.material.color = buff;

			currTime += Time.deltaTime;
			// The object is hidden once currTime passes fadeTime, even after a fade-out that ends
			// fully opaque.
			if(currTime > fadeTime)
			{
				fadeState = FadeState.none;
				gameObject.SetActive(false);
			}
		}
	}

	private enum FadeState
	{
		fadeIn,
		fadeOut,
		none
	}
}
