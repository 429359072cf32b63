using UnityEngine;

/// <summary>
/// Keeps this camera's orthographic size matched to the main camera every frame.
/// </summary>
public class ScenarioEffectCamSync : MonoBehaviour {

	public Camera m_cMainCam;

	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
		// m_cMainCam must be assigned, otherwise this throws each frame.
		camera.orthographicSize = m_cMainCam.orthographicSize;
	}
}
