using UnityEngine;

/// <summary>Timing of the team skill cut-scene text, set on the team skill prefab.</summary>
public class TeamSkillValues : MonoBehaviour
{
	/// <summary>Seconds after the start when the skill text shows.</summary>
	public float TEXT_VIEW_TIME = 0.5f;
	/// <summary>Seconds after the start when the skill text hides again.</summary>
	public float TEXT_VIEW_END_TIME = 2.0f;
}
