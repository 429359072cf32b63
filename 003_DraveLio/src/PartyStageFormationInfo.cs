using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A party stage formation.
/// </summary>
public class PartyStageFormationInfo
{
}
