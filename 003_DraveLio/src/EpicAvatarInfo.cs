/*
 * Plain data holder for an epic avatar's element type, class, order value, avatar identifier and
 * grade. It is filled either field by field after the default constructor or all at once through
 * the five-argument constructor, which copies each argument into the matching field.
 */
using UnityEngine;
using ELEMENTTYPE = eELEMENTTYPE;

public class EpicAvatarInfo
{
    public ELEMENTTYPE m_eType;
    public COMMONTYPE.eCLASS m_eClass;
    public short m_shOrders;
    public int m_nAvatarUID;
    public COMMONTYPE.eGRADE m_eGrade;

    public EpicAvatarInfo()
    {
        m_eType = ELEMENTTYPE.Normal;
        m_eClass = COMMONTYPE.eCLASS.UNKNOWN;
        m_shOrders = 0;
        m_nAvatarUID = 0;
        m_eGrade = COMMONTYPE.eGRADE.NORMAL;
    }

    public EpicAvatarInfo(ELEMENTTYPE _eType, COMMONTYPE.eCLASS _eClass, short _shOrders, int _nAvatarUID, COMMONTYPE.eGRADE _eGrade)
    {
        m_eType = _eType;
        m_eClass = _eClass;
        m_shOrders = _shOrders;
        m_nAvatarUID = _nAvatarUID;
        m_eGrade = _eGrade;
    }
    ~EpicAvatarInfo()
    {
        m_eType = ELEMENTTYPE.Normal;
        m_eClass = COMMONTYPE.eCLASS.UNKNOWN;
        m_shOrders = 0;
        m_nAvatarUID = 0;
    }
}
