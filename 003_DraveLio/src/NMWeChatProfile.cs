using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A WeChat profile.
/// </summary>
public class NMWeChatProfile
{
}
