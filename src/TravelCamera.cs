using UnityEngine;

/// <summary>
/// Camera for the travel scene, which also switches the music to the travel track on start.
/// </summary>
public class TravelCamera : BaseCam {

	// Use this for initialization
	void Start () {
        Init();
        SwitchMusic(Location.Travel);
	}
}
