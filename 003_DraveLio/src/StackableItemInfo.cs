using UnityEngine;
using System.Reflection;
using TORRALOR;

[System.Serializable]
public class StackableItemInfo : ItemBase
{
	public int m_nCount
	{
		// The count lives in an TorraLorInt created on first assignment, so reading before any set
		// yields 0.
		get{ if (m_svCount == null) {	return 0;	} return m_svCount.get(); }
		set{ if(m_svCount == null){ m_svCount = new TorraLorInt (); } m_svCount.set (value); } 
	}
	public int m_nMaxAmount;
	public TorraLorInt 				m_svCount;
	public COMMONTYPE.eJEWELTYPE 	m_eJewelType;					//보석 종류		--> 다만, 장비할 수 있는 보석이 아니라 보유 가능한 보석을 맥시멈으로 돌리기 위해.

	private long m_lEquipItemUID;

	public StackableItemInfo():base()
	{
		m_nCount = 0;
		m_lEquipItemUID = -1;
		m_eJewelType = COMMONTYPE.eJEWELTYPE.UNKNOWN;
	}

	public StackableItemInfo( ItemBase _parent ) : base()
	{
		// Copies every public field and property by name from the parent, so each name must also
		// exist on this type. Otherwise GetField or GetProperty returns null and SetValue throws.
		foreach( FieldInfo field in _parent.GetType().GetFields() )
		{
			GetType().GetField( field.Name ).SetValue( this, field.GetValue(_parent) );
		}
		foreach( PropertyInfo property in _parent.GetType().GetProperties() )
		{
			GetType().GetProperty( property.Name ).SetValue( this, property.GetValue(_parent, null), null );
		}

		setResPath( _parent.getResPathClone() );								//보유할 건 무조건 클론으로..

		setFixedOptionInfoList( _parent.getFixedOptionInfoList() );			//보유한 고정 옵션은 Clone으로 만들 필요 없이 들고 있는 거.
	}

	~StackableItemInfo()
	{
		m_svCount = null;
	}

	/// <summary>
	/// The constructor uses -1 for "not equipped", and only UIDs above 0 count as equipped.
	/// </summary>
	public bool isEquip(){		return m_lEquipItemUID > 0;	}
	public void setEquipedItemUID( long _lItemUID ){		m_lEquipItemUID = _lItemUID;	}
	public long getEquipedItemUID(){		return m_lEquipItemUID;	}
}
