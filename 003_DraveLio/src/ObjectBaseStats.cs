/*
 * Holds the shared descriptive and combat fields of a game object's base stats. The constructor
 * starts every field at an unknown enum value, zero or an empty string. The finalizer only blanks
 * the strings.
 */
using UnityEngine;

public class ObjectBaseStats : BaseStats
{
	public ObjectBaseStats()
    {
		m_eAtkType = eATKTYPE.ATKTYPE_UNKNOWN ;
		m_eAttrType = eELEMENTTYPE.UNKNOWN ;
		
        m_eBaseObjType = eOBJECTTYPE.OBJTYPE_UNKNOWN ;

        m_lUID = 0 ;
		m_nGrade = 0;

		m_strName = string.Empty ;
		m_strDesc = string.Empty ;
        m_strIconPath = string.Empty;

		m_fAtkDist = 0.0f ;
		m_fProjMovSpd = 0.0f ;
    }

    /// <summary>
    /// The finalizer releases nothing else and leaves the numeric and enum fields as they are.
    /// </summary>
    ~ObjectBaseStats()
    {
        m_strName = string.Empty;
        m_strDesc = string.Empty;
        m_strIconPath = string.Empty;
    }

	//---------------------------------------------------------------------

    protected enum eOBJECTTYPE
    {
        /// <summary>
        /// Zero is the unknown value the constructor assigns. Later members take 1, 2 and 3 in
        /// declaration order.
        /// </summary>
        OBJTYPE_UNKNOWN = 0,
        OBJTYPE_ACTOR,
        OBJTYPE_EQUIPMENT,
        OBJTYPE_SKILL,
    } ;

    ///////////////////////////////////////////////////////////////////////////

    public eATKTYPE m_eAtkType ;
    public eELEMENTTYPE m_eAttrType ;	// 속성원소 타입 - 게임에서 사용(지극히 작은 단위의 ..)

	protected eOBJECTTYPE m_eBaseObjType ;

    public long m_lUID;
    public string m_strName ;
    public int m_nGrade ;
    public string m_strDesc ;
    public string m_strIconPath ;

    public float m_fAtkDist ;
	public float m_fProjMovSpd ;
};
