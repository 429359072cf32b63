using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Texts of the server status popup.
/// </summary>
public class StatusPopupSettingsInfo
{
}
