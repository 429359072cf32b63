/*
 * Holds references to the guild emblem popup's widgets (mark, name, master, level, experience bar,
 * reward options, gain labels) and shows or hides the popup by toggling its own GameObject.
 * Nothing here writes to the labels and Init is empty; OnClose hides the popup, and OnDestroy
 * releases each of the thirteen widget references through Util.Del.
 */
using UnityEngine;
using Common;

public class UIGuildEmblemInfoPop : MonoBehaviour
{
	public UISprite m_sprGuildMark;
	public UILabel m_lblGuildName;
	public UILabel m_lblGuildMasterName;
	public UILabel m_lblContributionBufCool;
	public UILabel m_lblGuildLv;
	public UISprite m_sprGuildExpBar;
	public UILabel m_lblGuildExpPercent;
	public UILabel m_lblGuildExpValue;
	public UILabel m_lblRewardOp1;
	public UILabel m_lblRewardOp2;
	public UILabel m_lblRewardOp3;

	#region DATA
	public UILabel m_lblGainExp;
	public UILabel m_lblGainContribution;
	#endregion
	
	#region BASE_METHOD
	public void Init()
	{
	}

	public void Show( bool _bShow )
	{
		// The comparison passes the flag straight through, and false deactivates the whole popup
		// object.
		gameObject.SetActive( _bShow==true );
	}
	#endregion //BASE_METHOD

	#region DELEGATE
	/// <summary>
	/// The sender is not used, so any caller hides the popup.
	/// </summary>
	void OnClose( GameObject _gObjsender )	
	{
		Show( false );
	}
	#endregion

	#region OBJECT_DESTROY
	/// <summary>
	/// There is one Util.Del call per widget field, so a new widget field needs its own line here.
	/// </summary>
	public void OnDestroy()
	{
		Common.Util.Del( ref m_sprGuildMark );
		Common.Util.Del( ref m_lblGuildName );
		Common.Util.Del( ref m_lblGuildMasterName );
		Common.Util.Del( ref m_lblContributionBufCool );
		Common.Util.Del( ref m_lblGuildLv );
		Common.Util.Del( ref m_sprGuildExpBar );
		Common.Util.Del( ref m_lblGuildExpPercent );
		Common.Util.Del( ref m_lblGuildExpValue );
		Common.Util.Del( ref m_lblRewardOp1 );
		Common.Util.Del( ref m_lblRewardOp2 );
		Common.Util.Del( ref m_lblRewardOp3 );
		Common.Util.Del( ref m_lblGainExp );
		Common.Util.Del( ref m_lblGainContribution );
	}
	#endregion //OBJECT_DESTROY
}
