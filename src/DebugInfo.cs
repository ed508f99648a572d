using UnityEngine;

public class DebugInfo : MonoBehaviour 
{
	public float updateInterval = 0.5F;
    private float accum = 0; // FPS accumulated over the interval
    private float frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

	private GUIStyle style;
	public UILabel label;
	// Use this for initialization
    void Start()
    {
		style = new GUIStyle();
		// Integer arithmetic scales the font with screen height: 20 at 800 px, 27 at 1080 px.
		style.fontSize = 20 * Screen.height / 800;
		style.normal.textColor = Color.yellow;
        timeleft = updateInterval;
    }

	// Update is called once per frame
    void Update()
    {
        timeleft -= Time.deltaTime;
        // Averages per-frame FPS scaled by timeScale over the interval, e.g. 30 frames of 1/60 s
        // show 60.00.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        if (timeleft <= 0.0)
        {
			label.text = (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }

    }
}
