using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's decks.
/// </summary>
public class DeckInfoMgr : SingletonTemplate<DeckInfoMgr>
{
}
