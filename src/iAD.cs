using UnityEngine;

public class iAD : MonoBehaviour
{
    public static iAD Instance;

    // Use this for initialization
    void Start()
    {
        // Removes this component as soon as it starts; Instance is never set here.
        Destroy(this);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
