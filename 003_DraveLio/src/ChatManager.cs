using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chat messages and channels of the signed-in player.
/// </summary>
public class ChatManager : SingletonTemplate<ChatManager>
{
}
