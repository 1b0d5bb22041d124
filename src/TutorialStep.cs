/*
 * Moves a tutorial arrow back and forth along one axis, from its start position out to distanace
 * in the chosen direction and back at speed units per second. It holds still while paused.
 */
using UnityEngine;

public class TutorialStep : MonoBehaviour 
{
	public ArrowDirection direction;
	public float distanace;
	public float speed;

	/// <summary>
	/// World X for left and right, world Y for up and down, captured once at Start.
	/// </summary>
	private float startPos;
	private float currentDistanace;
	private bool forwardDirection = true;

	void Start () 
	{
		if(direction == ArrowDirection.left || direction == ArrowDirection.right)
		{
			startPos = gameObject.transform.position.x;
		}
		else if(direction == ArrowDirection.up || direction == ArrowDirection.down)
		{
			startPos = gameObject.transform.position.y;
		}
		currentDistanace = 0f;
	}
	
	void Update () 
	{
		if(Global.pause)
		{
			return;
		}

		if(forwardDirection)
		{
			currentDistanace += speed * Time.deltaTime;
			// Clamped at each end so a long frame cannot carry past the limit; e.g. with distanace
			// 1 and speed 2, at 0.9 a 0.1 s frame gives 1.1, which is clamped to 1 and reverses.
			if(currentDistanace > distanace)
			{
				currentDistanace = distanace;
				forwardDirection = false;
			}
		}
		else
		{
			currentDistanace -= speed * Time.deltaTime;
			if(currentDistanace < 0)
			{
				currentDistanace = 0f;
				forwardDirection = true;
			}
		}

		Vector3 buff = gameObject.transform.position;
		if(direction == ArrowDirection.left || direction == ArrowDirection.right)
		{
			// left and down negate the offset so the arrow moves toward its named side; the other
			// axes are kept.
			buff.x = startPos + (direction == ArrowDirection.left ? -currentDistanace : currentDistanace);
		}
		else if(direction == ArrowDirection.up || direction == ArrowDirection.down)
		{
			buff.y = startPos + (direction == ArrowDirection.down ? -currentDistanace : currentDistanace);
		}
		gameObject.transform.position = buff;
	}

	public enum ArrowDirection
	{
		left,
		right,
		down,
		up
	}
}
