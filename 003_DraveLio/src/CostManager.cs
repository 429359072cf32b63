using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The cost table.
/// </summary>
public class CostManager : ManagerBase<CostManager>
{
	public enum eCOST_SUB
	{
		ORDEAL_SEA_SAIL,
	}

	public enum eCOST_TAG
	{
		ORDEAL_SEA,
	}

}
