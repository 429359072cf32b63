using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sends the game's event logs to the log server through the SDK.
/// </summary>
public static class SendLog
{
}
