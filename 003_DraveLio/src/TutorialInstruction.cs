using UnityEngine;

/// <summary>
/// The image tip of a tutorial: a tutorial dialog whose steps can be skipped at once (back key).
/// </summary>
public class TutorialInstruction : TutorialDialog
{
	public void ForceSkip()
	{
		Reset();
		SendMessageUpwards("OnInstructionTutorialDone", gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
