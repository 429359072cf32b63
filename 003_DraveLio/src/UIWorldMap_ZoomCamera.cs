using UnityEngine;
using System.Collections.Generic;

public class UIWorldMap_ZoomCamera : MonoBehaviour
{
}
