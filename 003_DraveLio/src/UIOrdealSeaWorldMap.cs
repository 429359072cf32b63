using UnityEngine;
using System.Collections.Generic;

public class UIOrdealSeaWorldMap : MonoBehaviour
{
}
