using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The advice popup.
/// </summary>
public class UIPopup_Advice : UIPopupBase
{
}
