/*
 * Turns this object every frame to face arrowTarget.
 */
using UnityEngine;

public class TargetPod : MonoBehaviour {

    public GameObject arrowTarget;
    void Start()
    {

    }
    void Update()
    {
		transform.LookAt(arrowTarget.transform);
    }
}
