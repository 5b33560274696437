/*
 * Builds a quadratic Bezier arc from startPos to targetPos, whose control point rises above the
 * midpoint between this object and the target, and can lay preview spheres along it. Start
 * resolves the endpoints from the optional transforms, and Update follows them, rebuilding the
 * curve when either moves. Hidden spheres are parked far away and are repositioned only when the
 * target moves.
 */
using UnityEngine;

public class SplineMove : MonoBehaviour {
    public Transform start;
    public Vector3 startPos;
    public Transform target;
    public Vector3 targetPos;
    public int SpheresCount;
    private Vector3 targetLastPosition;
    private Vector3 center;
    public Bezier3 curve;
    float timer;
    bool isPreviewEnabled;
    public GameObject spherePrefab;
    public bool displayPreview;
    GameObject[] spheres;
	// Use this for initialization
	void Start () {
        // Scenes from build index 5 onward override SpheresCount with 40.
        if (Application.loadedLevel >= 5)
        {
            SpheresCount = 40;
        }
        if (start != null)
        {
            startPos = start.position;
        }
        else
        {
            // Without a start transform, a zero startPos falls back to this object's position.
            if (startPos == Vector3.zero)
            {
                startPos = transform.position;
            }
        }
        if (target != null)
        {
            targetPos = target.position;
        }
	    changeBezier();
        if (!displayPreview) { isPreviewEnabled = false; }
        else
        {
            isPreviewEnabled = true;
            spheres = new GameObject[SpheresCount];
            for (int i = 0; i < SpheresCount; i++)
            {
                spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity);
            }
        }
        if (target != null)
        {
            targetLastPosition = target.position;
        }
        else
        {
            targetLastPosition = targetPos;
        }

	}
	
	// Update is called once per frame
	void Update () {
        if (target != null)
        {
            targetPos = target.position;
        }
        if ((start != null)&&(start.position != startPos))
        {
            startPos = start.position;
            // changeBezier also reads targetPos, which is refreshed above, so the order of these
            // steps matters.
            changeBezier();
        }
        if (targetPos != targetLastPosition)
        {
            changeBezier();
        }
        if (isPreviewEnabled) {
            if (targetPos != targetLastPosition)
            {
                for (int i = 0; i < spheres.Length; i++)
                {
                    // Spreads spheres over t from 0 to 1: with 40 spheres, step is 1/40 = 0.025.
                    spheres[i].transform.position = curve.GetPoint(i / (float)spheres.Length);
                }
            }
            if (target != null)
            {
                targetLastPosition = target.position;
            }
            else
            {
                targetLastPosition = targetPos;
            }
        }
        
	}
    void changeBezier() {
        // Example: with this object and startPos at the origin and the target at (10, 0, 0),
        // DownPoint is (5, 0, 0) and the control point is (5, 5, 0). The arc's top, at t 0.5, is
        // then (5, 2.5, 0).
        Vector3 vecToTarget = targetPos - transform.position;
        Vector3 DownPoint = Vector3.MoveTowards(transform.position, targetPos, vecToTarget.magnitude/2);
        center = DownPoint + Vector3.up * vecToTarget.magnitude/2;

        curve = new Bezier3(startPos, center, targetPos);
    }
    public void ShowPreview() {
        // Spheres are created only once and stay parked until the target next moves.
        if (spheres == null)
        {
            spheres = new GameObject[SpheresCount];
            for (int i = 0; i < SpheresCount; i++)
            {
                spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity);
            }
        }
        isPreviewEnabled = true;
    }
    public void HidePreview() {
        isPreviewEnabled = false;
        // Needs spheres, which come from displayPreview or an earlier ShowPreview.
        for (int i = 0; i < spheres.Length; i++)
        {
            spheres[i].transform.position = new Vector3(-9999,-9999,-9999);
        }
    }
}
public class Bezier3
{

    public Vector3 a, b, c;

    public Bezier3(Vector3 a, Vector3 b, Vector3 c)
    {
        this.a = a;
        this.b = b;
        this.c = c;
    }

    public virtual Vector3 GetPoint(float t)
    {
        // The weights (1-t)², 2t(1-t) and t² sum to 1, so t 0 gives a and t 1 gives c.
        float inverseT = 1 - t, inverseTSquared = inverseT * inverseT;
        float twoTInverseT = 2 * t * inverseT, tSquared = t * t;

        return new Vector3(a.x * inverseTSquared + b.x * twoTInverseT + c.x * tSquared,
                  a.y * inverseTSquared + b.y * twoTInverseT + c.y * tSquared,
                  a.z * inverseTSquared + b.z * twoTInverseT + c.z * tSquared);
    }
}
