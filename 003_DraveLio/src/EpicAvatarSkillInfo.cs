/*
 * Stores skill identifiers for one epic avatar by slot index, in a five-slot array created on the
 * first setSkillUID call.
 */
using ELEMENTTYPE = eELEMENTTYPE;

public class EpicAvatarSkillInfo
{
    public static int NUM_MAX_SKILL;

    public int m_nUID;
    int[] m_listSkillUID;

    public EpicAvatarSkillInfo()
    {
        m_nUID = 0;
        m_listSkillUID = null;
    }

    ~EpicAvatarSkillInfo()
    {
        if (m_listSkillUID != null)
        {
            for (int i = 0; i < m_listSkillUID.Length; i++)
            {
                m_listSkillUID[i] = 0;
            }
            m_listSkillUID = null;
        }
    }

    public void setSkillUID(int _nIndex, int _nSkillUID)
    {
        if (m_listSkillUID == null)
            m_listSkillUID = new int[5];

        // There is no range check here, so _nIndex must lie in 0 to 4 or the array access throws.
        m_listSkillUID[_nIndex] = _nSkillUID;
    }

    public int getSkillUID(int _nIndex)
    {
        // Before any skill is set, every index reads as 0. After that, an out-of-range index
        // throws.
        if (m_listSkillUID == null)
            return 0;

        return m_listSkillUID[_nIndex];
    }
}
