using UnityEngine;

public class FadeIn : MonoBehaviour {
    Texture2D black;
	// Use this for initialization
	void Start () {
        black = new Texture2D(1, 1);
        black.SetPixels(new Color[] { Color.black });
        black.Apply();
	}

    void OnGUI()
    {
        if (Time.timeSinceLevelLoad < 3f)
        {
            
            GUI.DrawTexture(Interface.FullScreen, black, ScaleMode.StretchToFill, true);
            // The pixel is lerped from its own current colour each frame, at the repaint, so the
            // fade speeds up; it draws for 3 s after load.
            if (Event.current.type == EventType.Repaint)
            {
                black.SetPixel(0, 0, Color.Lerp(black.GetPixel(0, 0), Color.clear, Time.timeSinceLevelLoad/2f));
                black.Apply();
            }
        }
    }
}
