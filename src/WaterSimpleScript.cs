using UnityEngine;

public class WaterSimpleScript : MonoBehaviour {
    private Renderer rend;
    public Vector2 offestValue;

	void Start () {
        rend = renderer;
	}

	void FixedUpdate () {
        // The offset grows by offestValue on each physics step, so the scroll speed follows the
        // fixed timestep.
        rend.material.mainTextureOffset += offestValue;
	}
}
