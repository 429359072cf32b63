/*
 * Chooses and attaches the actor component for a monster's game object, returning it, or null if
 * none applies. The choice rests on the boss flag, the lowercased path of the first resource, and
 * the attack type. Some boss kinds also lower the caller's Y position through the ref parameter.
 */
using UnityEngine;

public static class ActorClassCategorization {

  /// <summary>
  /// ObjectActor의 종류를 판단합니다.
  /// </summary>
  public static ObjectActor Categorization( MonsterInfo _monsterInfo, GameObject _gObj, ref float _posY ) {

    // Non-boss monsters get no component here, and _posY is left unchanged.
    if( !_monsterInfo.m_bIsBoss ) {
      return null;
    }

    string _IdleActionPath = _monsterInfo.getResPath(0).ToLower();

    if( _IdleActionPath.Contains( "gil_kimera" ) ) {
      _posY = -0.5f;
			return _gObj.AddComponent<ActorGilgaMesh>();
		}

		// A boss_fire_mon path with neither melee nor ranged type falls through to the switch
		// below, which also returns null for it.
		if (_IdleActionPath.ToLower().Contains( "boss_fire_mon" )) {

			if (_monsterInfo.m_eAttackType == COMMONTYPE.eATTACK.MELEED) {
				return _gObj.AddComponent<ObjectMeleeActor>();
			}
	
			if (_monsterInfo.m_eAttackType == COMMONTYPE.eATTACK.RANGED) {
				return _gObj.AddComponent<ObjectRangedActor>();
			}
		}

		else if (_IdleActionPath.ToLower().Contains( "ast_dark_boss" )) {
            _posY = -0.5f;
			// The direction component is added alongside, but only the raid boss actor is
			// returned.
			InGameWorldBoss_Dark _cBossDirection = _gObj.AddComponent<InGameWorldBoss_Dark>();
			return _gObj.AddComponent<ActorWorldRaidBoss_Dark>();
		}

		else if (_IdleActionPath.ToLower().Contains( "ast_light_boss" )) {
            _posY = -0.5f;
			InGameWorldBoss_Light _cBossDirection = _gObj.AddComponent<InGameWorldBoss_Light>();
			return _gObj.AddComponent<ActorWorldRaidBoss>();
		}

    switch( _monsterInfo.m_eAttackType ) {
      case COMMONTYPE.eATTACK.MELEED:
        return _gObj.AddComponent<ObjectMeleeActor>();
      case COMMONTYPE.eATTACK.RANGED:
        return _gObj.AddComponent<ObjectRangedActor>();

    }
    return null;
  }
}
