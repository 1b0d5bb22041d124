using UnityEngine;

/// <summary>
/// Health or armor bar: the fill's x scale follows the value, from zero to the fill's scene scale.
/// The fill should have its pivot at its left end, so it shrinks toward it.
/// </summary>
public class BarController : MonoBehaviour 
{
	public GameObject fill;

	private Vector3 startScale;
	private bool init;

	void Awake()
	{
		Init();
	}

	// SetValue may come before Awake when the bar starts inactive, so the full scale is read on
	// first use too.
	void Init()
	{
		if(!init)
		{
			startScale = fill.transform.localScale;
			init = true;
		}
	}

	public void SetValue(float value)
	{
		Init();
		value = Mathf.Clamp(value, 0f, 1f);
		fill.transform.localScale = new Vector3(startScale.x * value, startScale.y, startScale.z);
	}
}
