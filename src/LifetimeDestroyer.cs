using UnityEngine;

public class LifetimeDestroyer : MonoBehaviour {
    public float LifeTime;
    private float timer=0;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        // The object lives slightly past LifeTime, since the check runs before the frame's time is
        // added.
        if (timer > LifeTime) {
            Destroy(this.gameObject);
        }
        else {
            timer += Time.deltaTime;
        }
	}
}
