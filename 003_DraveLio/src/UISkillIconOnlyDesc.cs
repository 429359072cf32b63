/*
 * Shows a skill icon; when the icon is touched, it opens a common tooltip at the icon's position
 * with the skill name in yellow and the description for its current level.
 */
using UnityEngine;

public class UISkillIconOnlyDesc : MonoBehaviour
{
    public UISprite     m_sprIcon;

    private SkillInfo   m_cInfo;

    public void SetInfo(SkillInfo _cInfo)
    {
        m_cInfo = _cInfo;

        // A null skill clears the stored info but leaves the icon sprite as it was.
        if (m_cInfo == null)
            return;

        string strIconFileName = m_cInfo.getResPath(ITEM.eRESOURCE.SKILL_ICON);
        string strIconAtlasName = m_cInfo.getResPath(ITEM.eRESOURCE.ATTACH_ATLASE);
        Common.Util.SetAtlasImg(ref m_sprIcon, strIconFileName, strIconAtlasName, false);
    }

    void OnIconTouched()
    {
        if (m_cInfo == null )
            return;

        // Skills with a UID of zero or less show no tooltip.
        if (m_cInfo.m_nUID <= 0 ) return;

        string strTitle = string.Format("[{0}]{1}[-]", NGUIText.EncodeColor(new Color(1.0f, 1.0f, 0.0f)), m_cInfo.m_strName);
        GameTooltip.Show(eTooltipType.E_COMMON, strTitle, m_cInfo.GetSkillDescription(m_cInfo.m_shLevel), m_sprIcon.transform.position);
    }
}
