using UnityEngine;

public class rotationexcavator : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Excaatotr Rotation in game movement
		transform.Rotate(0f,18f * Time.deltaTime, 0f);
	}
}
