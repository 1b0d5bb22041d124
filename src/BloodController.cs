using UnityEngine;

/// <summary>
/// Blood on one side of the screen when the player is hit: it appears at the material's scene alpha
/// and fades out over fadeTime, then hides. The blood must be its own object (a child), not this one.
/// </summary>
public class BloodController : MonoBehaviour 
{
	public Renderer blood;
	public float fadeTime = 1f;

	private float maxAlpha;
	private float time;
	private bool showing;

	void Awake()
	{
		// The scene's alpha is the full strength; the blood stays hidden until the first hit.
		maxAlpha = blood.material.color.a;
		blood.gameObject.SetActive(false);
	}

	void Update()
	{
		if(!showing || Global.pause)
		{
			return;
		}

		time -= Time.deltaTime;
		if(time > 0f)
		{
			SetAlpha((time / fadeTime) * maxAlpha);
		}
		else
		{
			showing = false;
			blood.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// A new hit while it fades shows it at full strength again.
	/// </summary>
	public void Show()
	{
		blood.gameObject.SetActive(true);
		SetAlpha(maxAlpha);
		time = fadeTime;
		showing = true;
	}

	private void SetAlpha(float alpha)
	{
		Color color = blood.material.color;
		color.a = alpha;
		blood.material.color = color;
	}
}
