/*
 * Turns this object every frame so it faces target.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour {
	
	public Transform target;

	public LookAtTarget()
	{
	
	}

	void Start () 
	{

	}

	void Update () 
	{
		transform.LookAt (target.transform);
	}
}
