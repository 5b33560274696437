/*
 * Counts the objects carrying ObjectTag at start and removes each one this object collides with,
 * optionally spawning Explosion in its place. Once the collected count reaches the total, it
 * switches the shared UserInterface to Win.
 */
using UnityEngine;

public class Collectioner : MonoBehaviour {
    public GameObject Explosion;
    public string ObjectTag;
    public bool ShowInfo;
    public int TotalCount;
    public int CurrentCount;
	// Use this for initialization
	void Start () {
        // Only objects tagged at start are counted; with none, TotalCount is 0 and Win is set on
        // the first Update.
        TotalCount = GameObject.FindGameObjectsWithTag(ObjectTag).Length;
	}
	
	// Update is called once per frame
	void Update () {
        if (ShowInfo)
        {
            UserInterface.Instance.LeftUpText = CurrentCount + "/" + TotalCount;
        }

        if (CurrentCount >= TotalCount && UserInterface.Instance.Mode != InterfaceMode.Win)
        {
            UserInterface.Instance.Mode = InterfaceMode.Win;
        }
	}
    void OnCollisionEnter(Collision other){
        if (other.gameObject.tag == ObjectTag) {
            if (Explosion != null) {
                Instantiate(Explosion, other.transform.position, other.transform.rotation);
            }
            CurrentCount++;
            GameObject.Destroy(other.gameObject);
        }
    }
}
