using UnityEngine;

/// <summary>
/// Inspector-set animation type and controlled object for an effect.
/// </summary>
public class EffectAnimationController : MonoBehaviour {
	public eEFFECT_ANIMATION_TYPE m_eType = eEFFECT_ANIMATION_TYPE.ENUM_DESTROY;
	public GameObject	m_gControllObj = null;
	
	void	EndEvent ()
	{

	}
}
