using UnityEngine;

public class Bullet : MonoBehaviour {

	private float startTime;

	// Use this for initialization
	void Start () {
		startTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {

		// Lives 2 unscaled seconds; at 0.8 units/s it travels about 1.6 units.
		if(Time.realtimeSinceStartup - startTime<2)
		{
			transform.Translate( new Vector3(0, 0, 1 ) * 0.8f*Time.deltaTime );
		}
		else
		{
			Destroy(this.gameObject);
		}

	}
}
