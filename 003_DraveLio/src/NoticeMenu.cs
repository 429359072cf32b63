/*
 * Builds and animates a collapsible notice menu of lobby shortcut buttons. SetAttendanceMenu picks
 * between two layouts: one with an extra return-attendance button on two rows, and a single-row
 * layout without it. It also sets where the menu slides to when opened. OnClickButton slides the
 * menu and flips the arrow, then scales the buttons in one after another through a coroutine.
 * OnEnable resets the open flag and the arrow so each showing starts closed, so call
 * SetAttendanceMenu before the first click.
 */
using UnityEngine;
using System.Collections;
using Common;

public class NoticeMenu : MonoBehaviour
{
	public TweenPosition m_twNoticePosition;
	public TweenRotation m_twArrowRotation;

    public GameObject m_gObjAttendance;
    public GameObject m_gObjReturnAttendance;
    public GameObject m_gObjEvent;
    public GameObject m_gObjNotice;
    
    public UISprite m_sprNoticeBg;
    public UILabel m_lblReturnAttendance;
    public UISprite m_sprReturnAttendance;

    public TweenScale[] m_twButtonScaleArray;

	private bool m_bIsOpen = false;

    /// <summary>
    /// The return-attendance layout needs all four conditions: a record exists, its order is at
    /// least 1, its type is nonzero, and a RETURN attendance table list exists. Otherwise the
    /// compact layout is used.
    /// </summary>
    public void SetAttendanceMenu()
    {
        if ( UserInfo.getInstance().m_cReturnAttendance != null && 
            UserInfo.getInstance().m_cReturnAttendance.order >= 1 &&
            UserInfo.getInstance().m_cReturnAttendance.type != 0 &&
            UserInfo.getInstance().GetAttendanceTableList( eAttendanceType.RETURN ) != null )
        {
            // The taller background (292 vs 244) holds two button rows, at y -297 and y -418. The
            // compact layout puts all three buttons on one row at y -372.
            m_sprNoticeBg.spriteName = "menu_05_n";
            m_sprNoticeBg.height = 292;

            m_gObjReturnAttendance.SetActive( true );

            m_gObjAttendance.transform.localPosition = new Vector3( 137f, -418f, 0f );
            m_gObjEvent.transform.localPosition = new Vector3( 292f, -297f, 0f );
            m_gObjNotice.transform.localPosition = new Vector3( 137f, -297f, 0f );
            m_gObjReturnAttendance.transform.localPosition = new Vector3( 292f, -418f, 0f );

            // The slide destination depends on the layout: x -60 for the wider two-column grid, x
            // -34 for the single row.
            m_twNoticePosition.to = new Vector3( -60f, -35f, 0f );

            // Type 1 shows the time mark with the quest string. Any other nonzero type shows the
            // "in" mark and string.
            if ( UserInfo.getInstance().m_cReturnAttendance.type == 1 )
            {
                m_sprReturnAttendance.spriteName = "mark_time";
                m_lblReturnAttendance.text = StringsManager.getInstance().getStrings( "ui_returnquest_1" );
            }
            else
            {
                m_sprReturnAttendance.spriteName = "mark_in";
                m_lblReturnAttendance.text = StringsManager.getInstance().getStrings( "ui_returnin_1" );
            }
        }
        else
        {
            m_sprNoticeBg.spriteName = "menu_02_n";
            m_sprNoticeBg.height = 244;

            m_gObjReturnAttendance.SetActive( false );

            m_gObjAttendance.transform.localPosition = new Vector3( 325f, -372f, 0f );
            m_gObjEvent.transform.localPosition = new Vector3( 220f, -372f, 0f );
            m_gObjNotice.transform.localPosition = new Vector3( 112f, -372f, 0f );

            m_twNoticePosition.to = new Vector3( -34f, -35f, 0f );
        }
    }

	public void OnClickButton(GameObject _gObjsender)
	{
		m_twNoticePosition.Toggle ();
		m_twArrowRotation.Toggle ();
		// m_bIsOpen mirrors the tween direction, so it must flip together with the two Toggle
		// calls to stay in step.
		m_bIsOpen = !m_bIsOpen;

		if (m_bIsOpen)
		{
			StartCoroutine ( PlayTweenButtonScale() );
		}
		else
		{
			// Closing disables every scale tween at once, freezing any that are mid-play.
			for ( int i = 0; i < m_twButtonScaleArray.Length; ++i )
				m_twButtonScaleArray[i].enabled = false;
		}
	}

	/// <summary>
	/// Buttons appear one after another. The first waits 0.8 s, each later one 0.05 s more. With
	/// four buttons, the last starts about 0.8 + 3 × 0.05 = 0.95 s after opening. ResetToBeginning
	/// before PlayForward makes each scale replay from its start value.
	/// </summary>
	private IEnumerator PlayTweenButtonScale()
	{
		for ( int i = 0; i < m_twButtonScaleArray.Length; ++i )
		{
			if ( i == 0 )
				yield return new WaitForSeconds ( 0.8f );
			else
				yield return new WaitForSeconds ( 0.05f );

			m_twButtonScaleArray[i].ResetToBeginning();
			m_twButtonScaleArray[i].PlayForward();
		}
	}

	/// <summary>
	/// Each enable treats the menu as closed, so the next click opens it. The arrow tween is
	/// rewound and its rotation also set to identity directly, so it looks closed at once.
	/// </summary>
	private void OnEnable()
	{
		m_bIsOpen = false;
		m_twArrowRotation.ResetToBeginning ();
		m_twArrowRotation.transform.localRotation = Quaternion.identity;
	}

	public void OnDestroy()
	{
		Util.Del(ref m_twNoticePosition);
		Util.Del(ref m_twArrowRotation);
		Util.Del(ref m_gObjAttendance);
        Util.Del(ref m_gObjReturnAttendance);
		Util.Del(ref m_gObjEvent);
		Util.Del(ref m_gObjNotice);
        Util.Del(ref m_sprNoticeBg);
        Util.Del(ref m_lblReturnAttendance);
		Util.Del(ref m_twButtonScaleArray);
	}
}
