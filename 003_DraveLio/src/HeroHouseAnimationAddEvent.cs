/*
 * Passes this character's attack and end animation events to the UIHeroHouseCharacter given to
 * SetParent, then runs the base AnimationAddEvent handling. The other overrides only call the
 * base. SetParent must be called before any animation event fires, because m_cParent starts null
 * and both forwarding handlers call through it directly.
 */
using UnityEngine;

/********************************************************************/
/*	Description 	: 영웅의 집 캐릭터 Event
 */
/********************************************************************/
public class HeroHouseAnimationAddEvent : AnimationAddEvent {

	//----------------------------------------------------
	UIHeroHouseCharacter	m_cParent		= null;
	
	//----------------------------------------------------
	public void	SetParent(UIHeroHouseCharacter _cCharacter)
	{
		m_cParent = _cCharacter;
	}
		
	//----------------------------------------------------
	// Override Events...
	protected override void animeAttackEvent()
	{
		// The parent reacts before the base class handles the attack event.
		m_cParent.AnimationAttackEvent();
		
		base.animeAttackEvent ();
	}
	
	//----------------------------------------------------
	protected override void animeEndEvent(){
		
		// The parent is told the animation ended before the base end handling runs.
		m_cParent.AnimationEndEvent();
		
		base.animeEndEvent ();
	}
	
	//----------------------------------------------------
	protected override void animeBlendTime(){
		
		base.animeBlendTime ();
	}
	
	//----------------------------------------------------
	protected override void OnAllDone(){

		base.OnAllDone ();
	}
	
	//----------------------------------------------------
	protected override void Idle002_Start(){
		
		base.Idle002_Start ();
	}
	
	//----------------------------------------------------
	protected override void Dead_Start(){
				
		base.Dead_Start ();
	}
	
	//----------------------------------------------------
	protected override void animeAppearEventEnd(){
				
		base.animeAppearEventEnd ();
	}

}
