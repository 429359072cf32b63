/// <summary>
/// Holds one character's stats in the inherited m_arrStats array, indexed by ITEMTYPE.eOPTION, plus
/// attribute and condition immunity flags and a separately kept total health value. Stats arrive in
/// layers: init clears them, setBasicAbillity or setOptionAbillity seed them, and the add* methods
/// stack item, equipment and buff stats on top. ConvertInGameAbillity then turns the summed raw
/// values into in-game values through StatusManager, applying per-mille (thousandths) percentage
/// options. Nearly every path that writes HEALTH_POINT also copies it into m_fTotalHealthPoint,
/// which the HP rescaling in ConvertInGameAbillity compares against.
/// </summary>
public class AbillityInfo : BaseStats
{
	public static float	MILLISECOND;
	public static float	PERMILLAGE;

	/// <summary>
	/// One flag per attribute index, set by addOptionAbillity(ATTRIBUTE_IMMUNE, index).
	/// </summary>
	public			bool[]					m_bAttrImmune 			= new bool[ 6 ];
	/// <summary>
	/// One flag per condition index, set by addOptionAbillity(CONDITION_IMMUNE, index).
	/// </summary>
	public			bool[]					m_bConditionImmune		= new bool[ 48 ];
	/// <summary>
	/// HEALTH_POINT as it stood just before a buff was added; ConvertInGameAbillity rebuilds the
	/// max HP from it when total HP is not being reinitialised.
	/// </summary>
	private			float					m_fInitHealthPointValue;
	public			TORRALOR.TorraLorFloat			m_svTotalHealthPoint;

	/// <summary>
	/// Reads 0 until first assigned, and the first assignment creates the wrapper, so callers never
	/// need to check for null.
	/// </summary>
	public float m_fTotalHealthPoint
	{
		get {
			if( m_svTotalHealthPoint == null ) return 0.0f;
			return m_svTotalHealthPoint.get();
		}
		set {
			if( m_svTotalHealthPoint == null ) m_svTotalHealthPoint = new TORRALOR.TorraLorFloat();
			m_svTotalHealthPoint.set( value );
		}
	}

	public AbillityInfo()
	{
		// 캐릭터 기본능력치.
		InitValue( ITEMTYPE.eOPTION.STRENGTH_PER );
		InitValue( ITEMTYPE.eOPTION.DEXTERITY_PER );
		InitValue( ITEMTYPE.eOPTION.INTELLIGENCE_PER);
		InitValue( ITEMTYPE.eOPTION.CONSTITUTION_PER );
		InitValue( ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN );
		InitValue( ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX );
		InitValue( ITEMTYPE.eOPTION.MAGIC_POWER_MIN );
		InitValue( ITEMTYPE.eOPTION.MAGIC_POWER_MAX );
		InitValue( ITEMTYPE.eOPTION.PHYSICAL_POWER );
		InitValue( ITEMTYPE.eOPTION.PHYSICAL_POWER_PER );
		InitValue( ITEMTYPE.eOPTION.MAGIC_POWER );
		InitValue( ITEMTYPE.eOPTION.MAGIC_POWER_PER );
		InitValue( ITEMTYPE.eOPTION.PHYSICAL_DEFENSE_PER );
		InitValue( ITEMTYPE.eOPTION.MAGIC_DEFENSE_PER );
		InitValue( ITEMTYPE.eOPTION.HEALTH_POINT_PER );
		InitValue( ITEMTYPE.eOPTION.MOVE_SPEED_PER ); 
		InitValue( ITEMTYPE.eOPTION.ATTACK_SPEED_PER );
		InitValue( ITEMTYPE.eOPTION.DAMAGE_BLOCK );
		InitValue( ITEMTYPE.eOPTION.PROJECTILE_MOVE_SPEED );
		InitValue( ITEMTYPE.eOPTION.ARENA_DAMAGE_PER );
		InitValue( ITEMTYPE.eOPTION.KNOCKBACK_DECREASE_PER );
		InitValue( ITEMTYPE.eOPTION.KNOCKBACK_INCREASE_PER );
		InitValue( ITEMTYPE.eOPTION.SKILLCOOLTIME_DECREASE_PER );
		InitValue( ITEMTYPE.eOPTION.SKILLCOOLTIME_INCREASE_PER );

		InitValue( ITEMTYPE.eOPTION.WEAPON_PHYSICAL_POWER_MIN );
		InitValue( ITEMTYPE.eOPTION.WEAPON_PHYSICAL_POWER_MAX );
		InitValue( ITEMTYPE.eOPTION.WEAPON_MAGIC_POWER_MIN );
		InitValue( ITEMTYPE.eOPTION.WEAPON_MAGIC_POWER_MAX );
		InitValue( ITEMTYPE.eOPTION.ARMOR_PHYSICAL_DEFENSE );
		InitValue( ITEMTYPE.eOPTION.ARMOR_MAGIC_DEFENSE );
		InitValue( ITEMTYPE.eOPTION.SETOPTION_INCREASE );

		// Puts a new TorraLorFloat in every slot of m_arrStats, so the set, get and add calls in
		// the methods below find an object at each index.
		for( int i = 0; i < m_arrStats.Length; i++ )
			m_arrStats[i] = new TORRALOR.TorraLorFloat();
	}

	~AbillityInfo()
	{
		m_svTotalHealthPoint = null;
	}
	
	/// <summary>
	/// 스테이터스 초기화.
	/// </summary>
	/// <param name='_bInitTotalAbility'>
	/// _b init total ability.
	/// </param>
	public void init( bool _bInitTotalAbility = true )
	{
		// Zeroes every stat slot; with _bInitTotalAbility false, the HEALTH_POINT slot and
		// m_fTotalHealthPoint keep their values.
		for( int i = 0; i < m_arrStats.Length; i++ )
		{
			ITEMTYPE.eOPTION eType = (ITEMTYPE.eOPTION)i;
			if( eType == ITEMTYPE.eOPTION.HEALTH_POINT )
			{ 
				if( _bInitTotalAbility )
				{
					bool bResult = m_arrStats[i].set( 0 );
					m_fTotalHealthPoint = 0;
				}
				continue;
			}
			
			bool result = m_arrStats[i].set( 0 );
		}	
	}
	
	public void setBasicAbillity( CharacterBase _Info )
	{
		// Only heroes and monsters are copied; for any other CharacterBase the loop copies
		// nothing, but the total HP below is still taken from _Info.
		HeroInfo cHero = _Info as HeroInfo;
		MonsterInfo cMonster = _Info as MonsterInfo;
		TORRALOR.TorraLorFloat[] arrInfo = _Info.m_arrStats;
		
		for( int i = 0; i < arrInfo.Length; i++ )
		{
			if( cHero != null )
			{
				// Heroes take their four primary stats from getBasicStat and every other slot from
				// _Info's array.
				switch( (ITEMTYPE.eOPTION)i )
				{
				case ITEMTYPE.eOPTION.STRENGTH:
				case ITEMTYPE.eOPTION.DEXTERITY:
				case ITEMTYPE.eOPTION.INTELLIGENCE:
				case ITEMTYPE.eOPTION.CONSTITUTION:
					setStatValue( (ITEMTYPE.eOPTION)i, cHero.getBasicStat( (ITEMTYPE.eOPTION)i ) );
					break;
				default:
					setStatValue( (ITEMTYPE.eOPTION)i, arrInfo[i] );
					break;
				};
			}
			else if( cMonster != null )
			{
				setStatValue( (ITEMTYPE.eOPTION)i, arrInfo[i] );
			}
		}

		// The total comes from _Info's HEALTH_POINT, not from this object's slot.
		m_fTotalHealthPoint = _Info.getStatValue( ITEMTYPE.eOPTION.HEALTH_POINT );
	}

	/// <summary>
	/// 옵션 어빌리티를 설정한다.
	/// </summary>
	public void setOptionAbillity( AbillityInfo _cAbillityInfo, bool _bInitTotalAbility = true )
	{
		// Overwrites each slot with the source's value; HEALTH_POINT and the total are copied only
		// when _bInitTotalAbility is true.
		if( _cAbillityInfo == null ) return;
		
		TORRALOR.TorraLorFloat[] arrInfo = _cAbillityInfo.m_arrStats;
		
		for( int i = 0; i < arrInfo.Length; i++ )
		{
			if( i == (int)ITEMTYPE.eOPTION.HEALTH_POINT )
			{
				if( _bInitTotalAbility )
				{
					setStatValue( ITEMTYPE.eOPTION.HEALTH_POINT, arrInfo[i] );
					m_fTotalHealthPoint = getStatValue( ITEMTYPE.eOPTION.HEALTH_POINT );
				}
			}
			else
			{
				setStatValue( (ITEMTYPE.eOPTION)i, arrInfo[i] );
			}
		}
	}
	
	/// <summary>
	/// 옵션 어빌리티를 더해준다.
	/// </summary>
	public void addOptionAbillity( AbillityInfo _cAbillityInfo, bool _bInitTotalAbility = true, bool _bBuffAbillity = false )
	{
		// Adds the source's values slot by slot; a null source leaves everything unchanged.
		if( _cAbillityInfo == null ) return;
		
		TORRALOR.TorraLorFloat[] arrInfo = _cAbillityInfo.m_arrStats;
		
		for( int i = 0; i < arrInfo.Length; i++ )
		{
			if( i == (int)ITEMTYPE.eOPTION.HEALTH_POINT )
			{
				if( _bInitTotalAbility )
				{
					// 버프일 경우 에서의 초기값을 따로 저장한다.
					if (_bBuffAbillity) {
						m_fInitHealthPointValue = getStatValue( ITEMTYPE.eOPTION.HEALTH_POINT );	
					}
					
					addStatValue( ITEMTYPE.eOPTION.HEALTH_POINT, arrInfo[i] );
					m_fTotalHealthPoint = getStatValue( ITEMTYPE.eOPTION.HEALTH_POINT );
				}
			}
			else
			{
				addStatValue( (ITEMTYPE.eOPTION)i, arrInfo[i] );
			}
		}
	}
	
	/// <summary>
	/// 영웅의 장착된 아이템의 능력치를 더해준다.
	/// </summary>
	public void addHeroEquipItemAbillity( InvenHeroInfo _cInvenHeroInfo, bool _bInitTotalAbility = true )
	{
		// Returns early if either the hero or its ability block is missing. Otherwise it sums
		// every equipment slot and adds HEALTH_POINT only when the flag allows it.
		if( _cInvenHeroInfo == null || _cInvenHeroInfo.getAbillity() == null ) return;
		
		TORRALOR.TorraLorFloat[] arrInfo = _cInvenHeroInfo.getAbillity().m_arrStats;
		
		for( int i = 0; i < arrInfo.Length; i++ )
		{
			ITEMTYPE.eOPTION eType = (ITEMTYPE.eOPTION)i;
			if( eType == ITEMTYPE.eOPTION.HEALTH_POINT )
			{
				if( _bInitTotalAbility )
				{
					addStatValue( ITEMTYPE.eOPTION.HEALTH_POINT, arrInfo[i] );
					m_fTotalHealthPoint = getStatValue( ITEMTYPE.eOPTION.HEALTH_POINT );
				}
				continue;
			}
			
			addStatValue( (ITEMTYPE.eOPTION)i, arrInfo[i] );
		}
	}
	
	public void addItemOptionAbillity( InvenItemInfo _cInvenItemInfo )
	{
		if( _cInvenItemInfo == null ) return;
		
		// Unlike the other add methods, this one always adds HEALTH_POINT and refreshes the total.
		TORRALOR.TorraLorFloat[] arrInfo = _cInvenItemInfo.m_cTotalOptionAbillity.m_arrStats;
		
		for( int i = 0; i < arrInfo.Length; i++ )
		{
			ITEMTYPE.eOPTION eType = (ITEMTYPE.eOPTION)i;
			if( eType == ITEMTYPE.eOPTION.HEALTH_POINT )
			{
				addStatValue( ITEMTYPE.eOPTION.HEALTH_POINT, arrInfo[i] );
				m_fTotalHealthPoint = getStatValue( ITEMTYPE.eOPTION.HEALTH_POINT );
				continue;
			}
			
			addStatValue( (ITEMTYPE.eOPTION)i, arrInfo[i] );
		}
	}
	
	public void addOptionAbillity( ITEMTYPE.eOPTION _eOptionType, float _fValue )
	{
		switch( _eOptionType )
		{
		case ITEMTYPE.eOPTION.ATTRIBUTE_IMMUNE :
			if( m_bAttrImmune == null ) m_bAttrImmune = new bool[ 6 ];
			// The value is truncated to an int and used as the flag index, so it must lie in 0–5.
			// Anything else throws IndexOutOfRangeException.
			m_bAttrImmune[ (int)_fValue ] = true;
			break;
			
		case ITEMTYPE.eOPTION.CONDITION_IMMUNE :
			if( m_bConditionImmune == null ) m_bConditionImmune = new bool[ 48 ];
			// Same truncation as above, with a valid range of 0–47.
			m_bConditionImmune[ (int)_fValue ] = true;
			break;
			
		default :
			// Every other option is added to its stat slot.
			addStatValue( _eOptionType, _fValue );
			break;
		}
	}
	
	public void EnchantMonster( float _fEcnahtnValue )	// float 1000.0f 달아줘야 함.
	{
		// The argument is per-mille: 1500 gives a factor of 1.5, so HP 400 becomes 600 and the
		// total is updated to match.
		float fEnchantValue = _fEcnahtnValue / 1000.0f;
		float fValue = 0.0f;
		for( int i = 0; i < m_arrStats.Length; i++ )
		{
			ITEMTYPE.eOPTION eType = (ITEMTYPE.eOPTION)i;

			switch(eType)
			{
			// Range, projectile speed, equipment, movement and bonus options are left unscaled;
			// every other slot is multiplied by the factor.
			case ITEMTYPE.eOPTION.ATTACK_DISTANCE:
			case ITEMTYPE.eOPTION.PROJECTILE_MOVE_SPEED:
				break;
			
			case ITEMTYPE.eOPTION.WEAPON_PHYSICAL_POWER:
			case ITEMTYPE.eOPTION.WEAPON_MAGIC_POWER:
			case ITEMTYPE.eOPTION.ARMOR_PHYSICAL_DEFENSE:
			case ITEMTYPE.eOPTION.ARMOR_MAGIC_DEFENSE:
			case ITEMTYPE.eOPTION.MOVE_SPEED:
			case ITEMTYPE.eOPTION.EXP_BONUS_PER:
			case ITEMTYPE.eOPTION.GOLD_BONUS_PER:
			case ITEMTYPE.eOPTION.ITEM_BONUS_PER:
			case ITEMTYPE.eOPTION.MOVE_SPEED_PER:
				break;
			
			case ITEMTYPE.eOPTION.HEALTH_POINT:	// HP에 퍼센테이지 적용.
				fValue = getStatValue( ITEMTYPE.eOPTION.HEALTH_POINT ) * fEnchantValue;
				setStatValue( ITEMTYPE.eOPTION.HEALTH_POINT, fValue );
				m_fTotalHealthPoint = getStatValue( ITEMTYPE.eOPTION.HEALTH_POINT );
				break;
				
			default:
				fValue = getStatValue( (ITEMTYPE.eOPTION)i ) * fEnchantValue;
				setStatValue( (ITEMTYPE.eOPTION)i, fValue );
				break;
			}			
		}
	}

	/// <summary>
	/// 인게임에서 쓰이는 어빌리티로 변환
	/// -> 사용 용도는 버프, 몬스터강화, 아레나 등등..
	/// </summary>
	/// <param name="_bInitTotalAbility"></param>
	public void ConvertInGameAbillity( COMMONTYPE.eCLASS _eClassType, bool _bInitTotalAbility = true )
	{
		float fValue = 0.0f;
		float fInitValue = 0.0f;
		float fResultMaxHealth = 0.0f;

		/////////////////////////////////////////////////
		// 클래스 별 스텟값 계산.
		float fModifyPerValue = 0.0f;
		
		// Primary stats grow by their per-mille option before the loop, so the StatusManager calls
		// below, which are passed m_arrStats, already see the boosted values. Example: STRENGTH
		// 200 with STRENGTH_PER 150 adds 200 × 0.15 = 30, giving 230. Each call adds the bonus
		// again to whatever STRENGTH holds at that point.
		fModifyPerValue = getStatValue( ITEMTYPE.eOPTION.STRENGTH ) * (getStatValue( ITEMTYPE.eOPTION.STRENGTH_PER ) / 1000.0f);		// 천단위 숫자를 %로 다시 변환해줌.
		addStatValue( ITEMTYPE.eOPTION.STRENGTH, fModifyPerValue );

		fModifyPerValue = getStatValue( ITEMTYPE.eOPTION.DEXTERITY ) * (getStatValue( ITEMTYPE.eOPTION.DEXTERITY_PER ) / 1000.0f);		// 천단위 숫자를 %로 다시 변환해줌.
		addStatValue( ITEMTYPE.eOPTION.DEXTERITY, fModifyPerValue );
		
		fModifyPerValue = getStatValue( ITEMTYPE.eOPTION.INTELLIGENCE ) * (getStatValue( ITEMTYPE.eOPTION.INTELLIGENCE_PER ) / 1000.0f);		// 천단위 숫자를 %로 다시 변환해줌.
		addStatValue( ITEMTYPE.eOPTION.INTELLIGENCE, fModifyPerValue );
		
		fModifyPerValue = getStatValue( ITEMTYPE.eOPTION.CONSTITUTION ) * (getStatValue( ITEMTYPE.eOPTION.CONSTITUTION_PER ) / 1000.0f);		// 천단위 숫자를 %로 다시 변환해줌.
		addStatValue( ITEMTYPE.eOPTION.CONSTITUTION, fModifyPerValue );

		// Slots are rewritten in index order, so a case that reads another slot (PHYSICAL_POWER,
		// WEAPON_*, ARMOR_*, *_PER) gets that slot's converted value if its index is lower, and
		// its raw value otherwise.
		for( int i = 0; i < m_arrStats.Length; i++ )
		{	
			switch ((ITEMTYPE.eOPTION)i)
			{
			// Str, Dex, Con, Int 는 이미 위에서 처리함.
			case ITEMTYPE.eOPTION.STRENGTH:
			case ITEMTYPE.eOPTION.DEXTERITY:
			case ITEMTYPE.eOPTION.INTELLIGENCE:
			case ITEMTYPE.eOPTION.CONSTITUTION:
				break;

			case ITEMTYPE.eOPTION.HEALTH_POINT:
				if( _bInitTotalAbility )
				{
					// Full reinitialisation: StatusManager's HP is raised by the HP per-mille, and
					// the current HP and the total both become that maximum.
					fValue = ManagerBase<StatusManager>.getInstance().getValueApplyStatus( _eClassType, ITEMTYPE.eOPTION.HEALTH_POINT, m_arrStats );
					fValue += fValue * (getStatValue( ITEMTYPE.eOPTION.HEALTH_POINT_PER ) / 1000.0f);

					setStatValue( ITEMTYPE.eOPTION.HEALTH_POINT, fValue );
					m_fTotalHealthPoint = getStatValue( ITEMTYPE.eOPTION.HEALTH_POINT );
				}
				else
				{
					// Status의 HP 더하기 값을 구한다.
					fInitValue = ManagerBase<StatusManager>.getInstance().getAddValueByStatus( _eClassType, ITEMTYPE.eOPTION.HEALTH_POINT, m_arrStats );
					// 초기값에 더해준다.
					fValue = m_fInitHealthPointValue + fInitValue;
	
					// HP Per 값 적용
					fResultMaxHealth = fValue + (fValue * (getStatValue( ITEMTYPE.eOPTION.HEALTH_POINT_PER ) / 1000.0f)); 
	
					// 값이 변했으면.
					if( fResultMaxHealth != m_fTotalHealthPoint )
					{
						// m_fTotalHealthPoint값이 증가했거나 감소했을 경우.
						// HP비율을 m_fTotalHealthPoint값에서 fResultMaxHealth 값 으로 올려준다.
						if( m_fTotalHealthPoint != 0 )
						{
							// Current HP is scaled to keep its share of the maximum. With a total
							// of 600, current HP 300 and a new max of 720, the ratio is 1.2, so HP
							// becomes 360 and the total becomes 720. A total of 0 leaves both
							// unchanged.
							float fRatio = fResultMaxHealth / m_fTotalHealthPoint;
							setStatValue( ITEMTYPE.eOPTION.HEALTH_POINT, getStatValue( ITEMTYPE.eOPTION.HEALTH_POINT ) * fRatio );
							m_fTotalHealthPoint = fResultMaxHealth;
						}
					}
				}


				break;

			// Damage를 증가시켜준다.
			case ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN:
				// Damage is StatusManager's value plus the flat and weapon power, then raised by
				// the per-mille. Example: 100 + 20 + 30 = 150, and PHYSICAL_POWER_PER 100 gives
				// 165. The other three power cases follow the same pattern.
				fValue = ManagerBase<StatusManager>.getInstance().getValueApplyStatus( _eClassType, (ITEMTYPE.eOPTION)i, m_arrStats );
				fValue += getStatValue( ITEMTYPE.eOPTION.PHYSICAL_POWER );
				fValue += getStatValue( ITEMTYPE.eOPTION.WEAPON_PHYSICAL_POWER_MIN );
				fValue += fValue * (getStatValue( ITEMTYPE.eOPTION.PHYSICAL_POWER_PER ) / 1000.0f);
						
				setStatValue( (ITEMTYPE.eOPTION)i, fValue );
				break;

			case ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX:
				fValue = ManagerBase<StatusManager>.getInstance().getValueApplyStatus( _eClassType, (ITEMTYPE.eOPTION)i, m_arrStats );
				fValue += getStatValue( ITEMTYPE.eOPTION.PHYSICAL_POWER );
				fValue += getStatValue( ITEMTYPE.eOPTION.WEAPON_PHYSICAL_POWER_MAX );
				fValue += fValue * (getStatValue( ITEMTYPE.eOPTION.PHYSICAL_POWER_PER ) / 1000.0f);
				
				setStatValue( (ITEMTYPE.eOPTION)i, fValue );
				break;

			case ITEMTYPE.eOPTION.MAGIC_POWER_MIN:
				fValue = ManagerBase<StatusManager>.getInstance().getValueApplyStatus( _eClassType, (ITEMTYPE.eOPTION)i, m_arrStats );
				fValue += getStatValue( ITEMTYPE.eOPTION.MAGIC_POWER );
				fValue += getStatValue( ITEMTYPE.eOPTION.WEAPON_MAGIC_POWER_MIN );
				fValue += fValue * (getStatValue( ITEMTYPE.eOPTION.MAGIC_POWER_PER ) / 1000.0f);
				
				setStatValue( (ITEMTYPE.eOPTION)i, fValue );
				break;
				
			case ITEMTYPE.eOPTION.MAGIC_POWER_MAX:
				fValue = ManagerBase<StatusManager>.getInstance().getValueApplyStatus( _eClassType, (ITEMTYPE.eOPTION)i, m_arrStats );
				fValue += getStatValue( ITEMTYPE.eOPTION.MAGIC_POWER );
				fValue += getStatValue( ITEMTYPE.eOPTION.WEAPON_MAGIC_POWER_MAX );
				fValue += fValue * (getStatValue( ITEMTYPE.eOPTION.MAGIC_POWER_PER ) / 1000.0f);
				
				setStatValue( (ITEMTYPE.eOPTION)i, fValue );
				break;
				
			// Defense를 증가시켜준다.
			case ITEMTYPE.eOPTION.PHYSICAL_DEFENSE:
				// Defense is StatusManager's value plus armor defense, then raised by the
				// per-mille.
				fValue = ManagerBase<StatusManager>.getInstance().getValueApplyStatus( _eClassType, ITEMTYPE.eOPTION.PHYSICAL_DEFENSE, m_arrStats );
				fValue += getStatValue( ITEMTYPE.eOPTION.ARMOR_PHYSICAL_DEFENSE );
				fValue += fValue * (getStatValue( ITEMTYPE.eOPTION.PHYSICAL_DEFENSE_PER ) / 1000.0f);

				setStatValue( ITEMTYPE.eOPTION.PHYSICAL_DEFENSE, fValue );
				break;
				
			case ITEMTYPE.eOPTION.MAGIC_DEFENSE:
				fValue = ManagerBase<StatusManager>.getInstance().getValueApplyStatus( _eClassType, ITEMTYPE.eOPTION.MAGIC_DEFENSE, m_arrStats );
				fValue += getStatValue( ITEMTYPE.eOPTION.ARMOR_MAGIC_DEFENSE );
				fValue += fValue * (getStatValue( ITEMTYPE.eOPTION.MAGIC_DEFENSE_PER ) / 1000.0f);

				setStatValue( ITEMTYPE.eOPTION.MAGIC_DEFENSE, fValue );
				break;

			// 이동속도를 증가시켜준다.
			case ITEMTYPE.eOPTION.MOVE_SPEED:
				// Speeds get no flat addition, only the per-mille on StatusManager's value.
				fValue = ManagerBase<StatusManager>.getInstance().getValueApplyStatus( _eClassType, ITEMTYPE.eOPTION.MOVE_SPEED, m_arrStats );
				fValue += fValue * (getStatValue( ITEMTYPE.eOPTION.MOVE_SPEED_PER ) / 1000.0f);
				
				setStatValue( ITEMTYPE.eOPTION.MOVE_SPEED, fValue );
				break;
				
				
			// 공격속도를 증가시켜준다.
			case ITEMTYPE.eOPTION.ATTACK_SPEED:
				fValue = ManagerBase<StatusManager>.getInstance().getValueApplyStatus( _eClassType, ITEMTYPE.eOPTION.ATTACK_SPEED, m_arrStats );
				fValue += fValue * (getStatValue( ITEMTYPE.eOPTION.ATTACK_SPEED_PER ) / 1000.0f);

				setStatValue( ITEMTYPE.eOPTION.ATTACK_SPEED, fValue );
				break;
				
			default:
				// Any slot without its own case is replaced by StatusManager's value, which
				// includes the per-mille and flat option slots that the cases above read.
				fValue = ManagerBase<StatusManager>.getInstance().getValueApplyStatus( _eClassType, (ITEMTYPE.eOPTION)i, m_arrStats );
				setStatValue( (ITEMTYPE.eOPTION)i, fValue );
				break;
			}
		}
	}
}
