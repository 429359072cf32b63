// Stand-in for the NGUI toolkit: RealTime, time that ignores the time scale, taken from the engine stand-in's clock.
using UnityEngine;

public class RealTime : MonoBehaviour
{
	/// <summary>Seconds since start, not scaled.</summary>
	public static float time { get { return Time.realtimeSinceStartup; } }

	/// <summary>Seconds the last frame took, not scaled.</summary>
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
