using UnityEngine;

/// <summary>
/// Inspector-set animation type and controlled object for an effect.
/// </summary>
public class EffectAnimationController : MonoBehaviour {
	public eEFFECT_ANIMATION_TYPE m_eType = eEFFECT_ANIMATION_TYPE.ENUM_DESTROY;
	public GameObject	m_gControllObj = null;
	
	/// <summary>
	/// Ends the effect (a buff whose duration is over): the controlled object, or this one when none
	/// is set, is hidden.
	/// </summary>
	public void StopEffect()
	{
		GameObject gObj = (m_gControllObj != null) ? m_gControllObj : gameObject;
		gObj.SetActive(false);
	}

	void	EndEvent ()
	{

	}
}
