/*
 * Slides this object sideways from a scrollbar that works as a spring-back lever. Each fixed step,
 * a value above 0.51 moves it right by 0.95 until x reaches -100, and a value below 0.49 moves it
 * left until x reaches -270. After a drag ends, the value steps back toward 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class Example : MonoBehaviour { 
	public Scrollbar myCraneScroll;
	bool reset = false;

	// Use this for initialization
	void Start () {	
		reset = false;
	}
	
	void FixedUpdate () {
		// While resetting, the value moves 0.01 per step, so 0.6 takes about nine steps before it
		// snaps to 0.5.
		if (reset == true) {
			if (myCraneScroll.GetComponent<Scrollbar> ().value > 0.51f) {
				myCraneScroll.GetComponent<Scrollbar> ().value = myCraneScroll.GetComponent<Scrollbar> ().value - 0.01f;
			} else if (myCraneScroll.GetComponent<Scrollbar> ().value < 0.49f) {
				myCraneScroll.GetComponent<Scrollbar> ().value = myCraneScroll.GetComponent<Scrollbar> ().value + 0.01f;
			} else {
				reset = false;
				myCraneScroll.GetComponent<Scrollbar> ().value = 0.5f;
			}
		} else {	
			if (myCraneScroll.GetComponent<Scrollbar> ().value > 0.51f) {
				if (this.gameObject.transform.localPosition.x < -100){
					this.gameObject.transform.localPosition = new Vector3 (this.gameObject.transform.localPosition.x + 0.95f, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
				}
			} else if (myCraneScroll.GetComponent<Scrollbar> ().value < 0.49f) {
				if(this.gameObject.transform.localPosition.x > -270){
					this.gameObject.transform.localPosition = new Vector3 (this.gameObject.transform.localPosition.x - 0.95f, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
				}
			}
		}
	}
	
	public void OnDragEnd ()
	{
		reset = true;
	}
}
