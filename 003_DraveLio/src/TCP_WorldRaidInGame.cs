/*
 * Registers this object with the TCPRecver singleton as world boss in-game contents while it is
 * alive, and converts boss positions between server and client space. Server x from 300 to 1500
 * maps linearly to client x from -6 to 6, at 100 server units per client unit.
 */
using UnityEngine;
using UnityEngine.UI;

/// @class TCP_WorldRaidInGame 
/// @brief 월드보스 인게임을 총괄한다. 
public class TCP_WorldRaidInGame : MonoBehaviour , IWorldBossContents
{
	public static float LEFT_CLIENTPOS_X;	// 월드보스의 클라이언트상에서 x 포지션의 최대 왼쪽.
	public static float RIGHT_CLIENTPOS_X;	// 월드보스의 클라이언트상에서 x 포지션의 최대 오른쪽.
	public static float LEFT_SERVERPOS_X;
	public static float RIGHT_SERVERPOS_X;
	public static float WORLD_WIDE;

	InGameMainWorldBoss m_cWorldBossMain;

	void Awake()
	{
		SingletonTemplate< TCPRecver >.Instance.SetWorldBossContents( eWORLD_BOSS_CONTENTS.WORLDBOSS_INGAME , this );
	}

    public Vector2 TransToClientCoordinate( int _nX , int _nY)
    {
        var vtTrans		 = new Vector2( (float)_nX  , (float)_nY );

		// Example: server x 900 becomes 600, then client 0; 2000 clamps to 1500, giving 6.
		_nX              = Mathf.Clamp( _nX , 300 , 1500 );

		_nX              -= 300;
		vtTrans.x        = ((float)_nX * 0.01f) - 6f;
		vtTrans.y        = InGameMainWorldBoss.CHAR_LINE_POS_Y[_nY];
		return vtTrans;
    }
    public Vector2 TransToServerCoordinate( float _nX , float _nY )
    {
        var vtTrans		 = new Vector2( _nX , _nY );
		_nX              = Mathf.Clamp( _nX , -6f , 6f );

		_nX              += 6f;
		// y is returned unchanged; client x 1.5 becomes 7.5, then server x 1050.
		vtTrans.x        = (_nX * 100f) + 300f;
		return vtTrans;
    }

	void OnDestroy()
	{
		if( SingletonTemplate< TCPRecver  >.Instance != null )
		{
			SingletonTemplate< TCPRecver  >.Instance.RemoveWorldBossContents( eWORLD_BOSS_CONTENTS.WORLDBOSS_INGAME );
		}

		Common.Util.Del( ref m_cWorldBossMain );
	}
}
