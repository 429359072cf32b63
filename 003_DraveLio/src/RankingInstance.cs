using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ranking requests.
/// </summary>
public class RankingInstance : SingletonTemplate<RankingInstance>
{
}
