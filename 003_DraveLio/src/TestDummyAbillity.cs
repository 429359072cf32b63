/*
 * A debug overlay and editing hook for one character's stats. OnGUI rebuilds a text block from
 * characterBase's name, level and stat values on every GUI event and draws it on the right side of
 * the screen. ModifyAbillity writes a single value back into the same character, chosen by option
 * number. Both need characterBase to be assigned.
 */
using UnityEngine;
using System.Text;

public class TestDummyAbillity : MonoBehaviour {

	public CharacterBase characterBase;
    private GUIStyle style;

    [HideInInspector]
    public AbillityInfo abillity;
	 
	/// <summary>
	/// The style is built once so that OnGUI does not create a new one on each call. It is bold, 15
	/// px, and aligned middle-left.
	/// </summary>
	void Awake()
	{
        style = new GUIStyle();
        style.alignment = TextAnchor.MiddleLeft;
        style.fontStyle = FontStyle.Bold;
        style.fontSize = 15;

    }

    void OnGUI()
    {
        // OnGUI can run several times per frame, and the builder and its string are rebuilt on
        // every call. The values shown are whatever getStatValue returns at that moment.
        StringBuilder strbuild = new StringBuilder();
        strbuild.AppendFormat("Name : {0}\n", characterBase.m_strName);
        strbuild.AppendFormat("Level : {0}\n", characterBase.m_nLevel);
        strbuild.AppendFormat("Physical Power_M : {0}\n", characterBase.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN));
        strbuild.AppendFormat("Physical Power_X : {0}\n", characterBase.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX));
        strbuild.AppendFormat("Magical Power_M : {0}\n", characterBase.getStatValue(ITEMTYPE.eOPTION.MAGIC_POWER_MIN));
        strbuild.AppendFormat("Magical Power_X : {0}\n", characterBase.getStatValue(ITEMTYPE.eOPTION.MAGIC_POWER_MAX));
        strbuild.AppendFormat("Physical Defense : {0}\n", characterBase.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_DEFENSE));
        strbuild.AppendFormat("Magical Defense : {0}\n", characterBase.getStatValue(ITEMTYPE.eOPTION.MAGIC_DEFENSE));
        strbuild.AppendFormat("Attack Distance : {0}\n", characterBase.getStatValue(ITEMTYPE.eOPTION.ATTACK_DISTANCE));
        strbuild.AppendFormat("Attack Speed : {0}\n", characterBase.getStatValue(ITEMTYPE.eOPTION.ATTACK_SPEED));
        strbuild.AppendFormat("Critical Damage% : {0}\n", characterBase.getStatValue(ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER));
        strbuild.AppendFormat("Critical Percent : {0}\n", characterBase.getStatValue(ITEMTYPE.eOPTION.CRITICAL_PER));
        strbuild.AppendFormat("Evade Percent : {0}\n", characterBase.getStatValue(ITEMTYPE.eOPTION.EVADE_PER));
        strbuild.AppendFormat("HP Steal%: {0}\n", characterBase.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT_STEAL_PER));
        strbuild.AppendFormat("Reflect Percent : {0}\n", characterBase.getStatValue(ITEMTYPE.eOPTION.REFLECT_DAMAGE_PER));
        strbuild.AppendFormat("Shield Rate : {0}\n", characterBase.getStatValue(ITEMTYPE.eOPTION.SHIELD_RATE_PER));
        strbuild.AppendFormat("Strength : {0}\n", characterBase.getStatValue(ITEMTYPE.eOPTION.STRENGTH));
        strbuild.AppendFormat("Intelligence : {0}\n", characterBase.getStatValue(ITEMTYPE.eOPTION.INTELLIGENCE));
        strbuild.AppendFormat("Dexterity : {0}\n", characterBase.getStatValue(ITEMTYPE.eOPTION.DEXTERITY));
        strbuild.AppendFormat("Speed : \n");

        // The label starts at 70% of the screen width, for example x = 896 on a screen 1280 wide.
        // Its rectangle is as tall as the screen, so middle alignment centres the text block
        // vertically.
        GUI.Label(new Rect(Screen.width * 0.7f, 0, Screen.width, Screen.height), strbuild.ToString(), style);
    }
    /// <summary>
    /// Maps a number from ITEMTYPE.eOPTION to the stat with the same option and stores _fValue in
    /// it. Numbers that are not listed are ignored. Power is written through PHYSICAL_POWER and
    /// MAGIC_POWER, while OnGUI reads the MIN and MAX options.
    /// </summary>
    public void ModifyAbillity(int _nType, float _fValue)
    {
        switch (_nType)
        {
            // The level is stored as a short, so the fraction is dropped: 12.9 becomes 12.
            case (int)ITEMTYPE.eOPTION.LEVEL: characterBase.m_nLevel = (short)_fValue; break;
            case (int)ITEMTYPE.eOPTION.PHYSICAL_POWER: characterBase.setStatValue(ITEMTYPE.eOPTION.PHYSICAL_POWER, _fValue); break;
            case (int)ITEMTYPE.eOPTION.MAGIC_POWER: characterBase.setStatValue(ITEMTYPE.eOPTION.MAGIC_POWER, _fValue); break;
            case (int)ITEMTYPE.eOPTION.PHYSICAL_DEFENSE: characterBase.setStatValue(ITEMTYPE.eOPTION.PHYSICAL_DEFENSE, _fValue); break;
            case (int)ITEMTYPE.eOPTION.MAGIC_DEFENSE: characterBase.setStatValue(ITEMTYPE.eOPTION.MAGIC_DEFENSE, _fValue); break;
            case (int)ITEMTYPE.eOPTION.ATTACK_DISTANCE: characterBase.setStatValue(ITEMTYPE.eOPTION.ATTACK_DISTANCE, _fValue); break;
            case (int)ITEMTYPE.eOPTION.ATTACK_SPEED: characterBase.setStatValue(ITEMTYPE.eOPTION.ATTACK_SPEED, _fValue); break;
            case (int)ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER: characterBase.setStatValue(ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER, _fValue); break;
            case (int)ITEMTYPE.eOPTION.CRITICAL_PER: characterBase.setStatValue(ITEMTYPE.eOPTION.CRITICAL_PER, _fValue); break;
            case (int)ITEMTYPE.eOPTION.EVADE_PER: characterBase.setStatValue(ITEMTYPE.eOPTION.EVADE_PER, _fValue); break;
            case (int)ITEMTYPE.eOPTION.HEALTH_POINT_STEAL_PER: characterBase.setStatValue(ITEMTYPE.eOPTION.HEALTH_POINT_STEAL_PER, _fValue); break;
            case (int)ITEMTYPE.eOPTION.REFLECT_DAMAGE_PER: characterBase.setStatValue(ITEMTYPE.eOPTION.REFLECT_DAMAGE_PER, _fValue); break;
            case (int)ITEMTYPE.eOPTION.SHIELD_RATE_PER: characterBase.setStatValue(ITEMTYPE.eOPTION.SHIELD_RATE_PER, _fValue); break;
            case (int)ITEMTYPE.eOPTION.STRENGTH: characterBase.setStatValue(ITEMTYPE.eOPTION.STRENGTH, _fValue); break;
            case (int)ITEMTYPE.eOPTION.INTELLIGENCE: characterBase.setStatValue(ITEMTYPE.eOPTION.INTELLIGENCE, _fValue); break;
            case (int)ITEMTYPE.eOPTION.DEXTERITY: characterBase.setStatValue(ITEMTYPE.eOPTION.DEXTERITY, _fValue); break;
        }
    }
	
}
