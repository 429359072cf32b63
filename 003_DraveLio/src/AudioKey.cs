using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Names of the sound clips.
/// </summary>
public static class AudioKey
{
}
