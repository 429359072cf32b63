/*
 * Shows one material item as a slot. SetInfo fills the grade frame, icon, gain-chapter sprite,
 * element sprite and tooltip text from an ItemBase. A click passes this GameObject to a receiver
 * through SendMessage. SetInfo clears the receiver, event name and tooltip flag first, so SetEvent
 * and EnableToolTip must be called after it.
 */
using UnityEngine;
/// <summary>
/// UIMaterialListDummy가 보여주는 정보 ui
/// 재료슬롯에 장착된상태로 보여질수도 있고,
/// 하단의 리스트에서 단독으로 보여질수도 있다.
/// </summary>

public class UIMaterialDummy : MonoBehaviour {
	public	UISprite		m_sprGradeFrame				= null;
	public	UISprite			m_sprMaterialIcon		= null;
	public	UISprite		m_sprMaterialArea				= null;
	public	UISprite		m_sprMaterialElement			= null;
	
	
	[HideInInspector]
	public ItemBase		m_cInfo						= null;
	[HideInInspector]
	public GameObject	m_gObjEventReceiver			= null;			// UIEquipUpgrade
	[HideInInspector]
	public string		m_strEvent					= null;
	[HideInInspector]
	public bool			m_bToolTipOn				= false;			// 단독으로 생성된 경우 툴팁을 보여줄 필요가 있다.
	public GameObject	m_gObjToolTip				= null;
	public UILabel		m_lblToolTip				= null ;
		
	void Start(){
		// Sizes the collider to the grade frame so the click area matches it. Nothing changes when
		// the collider is not a BoxCollider.
		BoxCollider boxCol = GetComponent<Collider>() as BoxCollider;
		if(boxCol != null){
			boxCol.size = new Vector3(m_sprGradeFrame.width,m_sprGradeFrame.height,1.0f);
		}
	}
	
	void ResetInfo(){
		m_bToolTipOn = false;
		m_gObjEventReceiver		= null;	
		m_strEvent				= string.Empty;	
	}

	public void EnableToolTip(bool _bEnable)
	{
		// Only stores the flag; ShowToolTip below toggles the tooltip object without reading it.
		m_bToolTipOn = _bEnable;
	}

	public void ShowToolTip(bool _bShow)
	{
		m_gObjToolTip.gameObject.SetActive(_bShow);
	}
	public void SetEvent( GameObject _gObjEventReceiver, string _strEvent ){
		m_gObjEventReceiver		= _gObjEventReceiver;
		m_strEvent				= _strEvent;
	}
	
	public void SetInfo(ItemBase _cItemBase){

		ResetInfo();

		m_cInfo = _cItemBase;	
		m_sprGradeFrame.spriteName = UI_Manager.Instance.GetGradeBoxSpriteName( _cItemBase.m_eGrade );

		Common.Util.SetAtlasImg(ref m_sprMaterialIcon ,_cItemBase.getResPath(9) ,_cItemBase.getResPath(10));

		Color clrGrade = UI_Manager.Instance.GetGradeColor( _cItemBase.m_eGrade );
		// The format string from StringsManager gets the grade colour as hex, the grade text and
		// the item name, in that order.
		m_lblToolTip.text = string.Format( StringsManager.GetString(187667) ,
			Common.Util.ColorToHexString(clrGrade) , 
			UI_Manager.Instance.GetGradeText(_cItemBase.m_eGrade) ,
			_cItemBase.m_strName);

		//획득 챕터 표시 
		if(_cItemBase.m_nGainArea != 0)
		{
			// A gain area of 0 means no chapter, so the sprite is cleared instead.
			m_sprMaterialArea.spriteName = UI_Manager.Instance.GetGainChapterText(_cItemBase.m_nGainArea);
		}
		else
		{
			m_sprMaterialArea.spriteName = string.Empty;
		}
		//속성 표시 
		
		if( _cItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
		{
			// Only AVATAR items get the element sprite; every other base type clears it.
			m_sprMaterialElement.spriteName = "basic_element";
		}		
		else
		{
			m_sprMaterialElement.spriteName = string.Empty;
		}

		m_gObjToolTip.SetActive(false);
	}
	public void SetInfo(int _nUID){
		// If the lookup fails, m_cInfo stays null and OnClick ignores the slot.
		m_cInfo = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_nUID);
		if( m_cInfo == null ){
			Debug.LogError("Invalid ItemBase UID : " + _nUID + " - UIMaterialDiv.SetInfo");
			return;
		}

		SetInfo(m_cInfo);
	}

	
	public void OnClick(){

		if(m_cInfo == null)
			return;
		
		// RequireReceiver makes Unity log an error when the receiver has no method with this name.
		if(m_gObjEventReceiver != null && m_strEvent != null)
			if(m_strEvent.Length > 0 )
				m_gObjEventReceiver.SendMessage(m_strEvent,this.gameObject,SendMessageOptions.RequireReceiver);

	}

	public void OnDestyroy(){
		Common.Util.Del<UISprite>(ref 	m_sprGradeFrame);
		Common.Util.Del<UISprite>(ref 	m_sprMaterialIcon);
		Common.Util.Del<UISprite>(ref 	m_sprMaterialArea);
		Common.Util.Del<UISprite>(ref 	m_sprMaterialElement);

		Common.Util.Del<ItemBase>(ref		m_cInfo);
		Common.Util.Del<GameObject>(ref	m_gObjEventReceiver);	
		Common.Util.Del<GameObject>(ref	m_gObjToolTip);
		Common.Util.Del<UILabel>(ref	m_lblToolTip);

	}
}
