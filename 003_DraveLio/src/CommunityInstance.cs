using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's guild and support members.
/// </summary>
public class CommunityInstance : SingletonTemplate<CommunityInstance>
{
}
