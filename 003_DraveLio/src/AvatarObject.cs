/*
 * Replays the idle clip through the legacy Animation component, if that clip exists, and removes
 * only this component on Terminate.
 */
using UnityEngine;

public class AvatarObject : MonoBehaviour {

	public AvatarObject() 
	{
	}
	
	void animeEndEvent() 
	{
		
        string strAnim = StringsManager.GetAnimationString(eANIMATIONCLIP.Idle_001);
        if (gameObject.animation[strAnim] != null)
        {
            bool play = gameObject.animation.Play(strAnim);
        }
		
    }
	
    public void Terminate()
    {
        DestroyImmediate(this);
    }	
}
