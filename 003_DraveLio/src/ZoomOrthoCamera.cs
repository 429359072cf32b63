using UnityEngine;

/// <summary>
/// Marks the orthographic camera the normal skill direction looks for; the direction only keeps a
/// reference to it.
/// </summary>
public class ZoomOrthoCamera : MonoBehaviour
{
}
