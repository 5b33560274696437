using UnityEngine;

public class RotateAroundScript : MonoBehaviour {
    public Transform RotatePoint;
    public float Speed=1;
    public Vector3 RotateVector = Vector3.up;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        // Speed is in degrees per second around RotatePoint.
        transform.RotateAround(RotatePoint.position, RotateVector, Speed * Time.deltaTime);
	}
}
