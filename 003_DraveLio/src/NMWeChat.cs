using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The WeChat channel of the SDK.
/// </summary>
public class NMWeChat
{
}
