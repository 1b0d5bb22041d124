using UnityEngine;

/// <summary>
/// Radar that rotates with this object's yaw and keeps one dot per enemy slot.
/// </summary>
public class Navigator : MonoBehaviour
{
	public string[] enemyTag;

	public GameObject map;
	public GameObject point;
	public float distance = 100;
	public float scale = 1;
	/// <summary>
	/// Shared static arrays: slot i in dots belongs to the enemy in slot i, both limited to 10.
	/// </summary>
	public static GameObject[] enemies = new GameObject[10];
	public static GameObject[] dots = new GameObject[10];
	private float rotate;
	
	void Update ()
	{
		/*****************************
		 * ROTATE RADAR
		 *****************************/
		map.transform.Rotate(0.0f, 0.0f, transform.eulerAngles.y - rotate);
		rotate = transform.eulerAngles.y;
		
		
		/*****************************
		 * DRAW ENEMY ON RADAR
		 *****************************/
		DrawEnemy(enemies);
	}
	
	//convert a point location to the same location in the navigator
	Vector2 ConvertToNavPosition(Vector3 pos)
	{
		Vector2 tmp  = new Vector2();
		// World x and z become radar x and y; at scale 1 an enemy 5 units east shows 5 units
		// right.
		tmp.x = (pos.x - transform.position.x) * scale;
		tmp.y = (pos.z - transform.position.z) * scale;
		return tmp;
	}
	
	//read the location of all enemies and draw them on the navigator
	void DrawEnemy(GameObject[] enemylists)
	{
		//find how many enemies
		int count = 0;
		foreach(GameObject content in enemylists)
		{ 
			if (content != null) 
			{
				count += 1;
			}
		}
		
		for(int i = 0; i < enemylists.Length; i++)
		{
			if (enemylists[i] != null) 
			{
				//only draw the enemies within range
				if (Vector3.Distance(transform.position,enemylists[i].transform.position) <= distance) 
				{
					//create new Point
					if(dots[i] == null)
					{
						GameObject enemyObj;
						enemyObj = Instantiate(point,Vector3.zero,Quaternion.identity) as GameObject;
						enemyObj.layer = map.layer;
						dots[i] = enemyObj;
						enemyObj.name = "Point";
						dots[i].transform.parent = map.transform;
					}
					
					//convert pos
					Vector2 enemy = ConvertToNavPosition(enemylists[i].transform.position);
					
					float x = enemy.x ;
					float y = enemy.y ;

					//z must not be  0 becuase z in this page is Vertical distance to the camera
					//to make sure its not flip/cover the ori. object, we need to move it some unit
					float z = -0.1f;
					dots[i].transform.localPosition = new Vector3(x,y,z);



				}
				else
				{
					//clear the dot of an enemy out of range
					Destroy (dots[i]);
				}
			}
			else 
			{
				//clear dots if the enemies has been dead
				Destroy (dots[i]);
			}
		} 
	}
}
