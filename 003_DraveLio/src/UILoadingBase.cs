using UnityEngine;
using Common;

/// <summary>
/// One part of the loading screen, shown and hidden by UILoading by loading type. By default a
/// part is its own GameObject, switched on and off.
/// </summary>
public class UILoadingBase : MonoBehaviour
{
	public virtual void Init()
	{
		SetShow(false);
	}

	public virtual void SetShow(bool _bShow)
	{
		gameObject.SetActive(_bShow);
	}

	public virtual void OnDestroy()
	{
	}
}
