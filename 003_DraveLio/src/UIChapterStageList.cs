using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage list of a chapter.
/// </summary>
public class UIChapterStageList : MonoBehaviour
{
}
