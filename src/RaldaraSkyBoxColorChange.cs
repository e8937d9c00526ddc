/*
 * Every ninth frame, shifts the skybox _Tint red channel by colorStep times frame time, reversing
 * at 0 or 1. Escape quits.
 */
using UnityEngine;

public class RaldaraSkyBoxColorChange : MonoBehaviour {
	private int changeCounter = 0;
	private float colorStep = 0.5f;
	private int changeValue = 9;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
		// The first change runs on frame 10, then every nine frames.
		if (changeCounter >= changeValue) {
			changeCounter = 0;
			Color skyColor = RenderSettings.skybox.GetColor("_Tint");
			// Red may step slightly past a bound before the sign flips.
			if(skyColor.r >=1 || skyColor.r <=0) {
				colorStep = -colorStep;
			}
			Color newSkyColor = new Color(skyColor.r+colorStep*Time.deltaTime,skyColor.g,skyColor.b, skyColor.a);
			RenderSettings.skybox.SetColor("_Tint", newSkyColor);
		}
		changeCounter++;
	}
}
