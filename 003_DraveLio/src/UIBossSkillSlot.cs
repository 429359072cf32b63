using UnityEngine;

public class UIBossSkillSlot : MonoBehaviour
{
}
