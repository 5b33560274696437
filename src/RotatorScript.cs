/*
 * Spins the object each frame by Speed degrees per second about RotateVector. The pivot is the
 * object's own position or, in BoundsCenterMode, its renderer's bounds centre.
 */
using UnityEngine;

public class RotatorScript : MonoBehaviour {
    public bool BoundsCenterMode;
    public float Speed = 1;
    public Vector3 RotateVector=Vector3.up;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        if (BoundsCenterMode)
        {
            transform.RotateAround(renderer.bounds.center, RotateVector, Speed * Time.deltaTime);
        }
        else {
            transform.RotateAround(transform.position,RotateVector, Speed * Time.deltaTime);
        }
	}
}
