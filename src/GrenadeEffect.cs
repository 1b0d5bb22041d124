/*
 * Plays a two-phase effect. Show resets it to zero scale and maxAlpha; Update grows X and Z scale
 * linearly over growTime to the scale captured in Awake, then fades alpha to 0 over fadeOutTime
 * and deactivates the object.
 */
using UnityEngine;

public class GrenadeEffect : MonoBehaviour 
{
	public float growTime;
	public float fadeOutTime;
	public float maxAlpha;

	Phaze phaze = Phaze.none;
	float maxSize;
	float time;
	new private Renderer renderer;
	private bool showing;

	void Awake()
	{
		// Only the X scale is captured and it is used for both X and Z; Y is forced to 1 while
		// growing.
		maxSize = transform.localScale.x;
		renderer = GetComponent<Renderer>();
	}
	
	void Update () 
	{
		if(phaze == Phaze.growing)
		{
			if(time < growTime)
			{
				float size = (time / growTime) * maxSize;
				transform.localScale = new Vector3(size, 1f, size);
				time += Time.deltaTime;
			}
			else
			{
				phaze = Phaze.fadeOut;
				time = 0f;
			}
		}

		// Not an else: on the frame growing ends, fading starts immediately at time 0.
		if(phaze == Phaze.fadeOut)
		{
			if(time < fadeOutTime)
			{
				float alpha = (1f - time / fadeOutTime) * maxAlpha;
				renderer.material.color = new Color(1f, 1f, 1f, alpha); 
				time += Time.deltaTime;
			}
			else
			{
				phaze = Phaze.none;
				gameObject.SetActive(false);
			}
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);
		renderer.material.color = new Color(1f, 1f, 1f, maxAlpha);
		transform.localScale = Vector3.zero;
		phaze = Phaze.growing;
		time = 0f;
	}

	private enum Phaze
	{
		growing,
		fadeOut,
		none
	}
}
