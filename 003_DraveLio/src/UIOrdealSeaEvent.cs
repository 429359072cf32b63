using UnityEngine;
using System.Collections.Generic;

public class UIOrdealSeaEvent : MonoBehaviour
{
}
