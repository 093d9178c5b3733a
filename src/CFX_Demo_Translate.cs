/*
 * Gives the object a random start orientation, each angle 0–360 scaled by rotation, then moves it
 * along its local axis at speed units per second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
	public bool gravity = false;
	public float speed = 30.0f;
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;
	private Vector3 dir;
	
	void Start()
	{
		dir = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f),Random.Range(0.0f,360)); 
		// The scale is per component: the default rotation (0,0,1) keeps only the random z angle
		// and zeroes x and y.
		dir.Scale(rotation);
		transform.localEulerAngles = dir;
	}

	void Update()
	{
		transform.Translate(axis * speed * Time.deltaTime, Space.Self);
	}
}
