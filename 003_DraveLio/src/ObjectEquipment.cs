using Constants;

// 장비품 정보
// UI에서 보여줄 때 사용
public class ObjectEquipment : ObjectBaseStats
{
	public int m_nPrice;							// 장비 가격
	public int m_nEnhanceLv;						// 강화 단계
	public eEQUIPPARTS m_eParts;					// 장비 부위

	public ObjectEquipment()
	{
		m_eBaseObjType = eOBJECTTYPE.OBJTYPE_EQUIPMENT;
		m_nPrice = 0;
		m_nEnhanceLv = 0;
		// Parts starts at the enum's COUNT value until a real part is assigned.
		m_eParts = eEQUIPPARTS.EQUIPPARTS_COUNT;
	}
}
