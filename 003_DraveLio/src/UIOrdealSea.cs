using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ordeal sea screen; bClosingUI is set while it closes.
/// </summary>
public class UIOrdealSea : UIBaseInstance
{
	public bool bClosingUI = false;

	public override void Open()
	{
		bClosingUI = false;
		base.Open();
	}

	public override void Close()
	{
		bClosingUI = true;
		base.Close();
		bClosingUI = false;
	}
}
