using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ace ending scene.
/// </summary>
public class EndingAce : MonoBehaviour
{
}
