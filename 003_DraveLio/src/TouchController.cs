/*
 * Tracks a force touch and turns it into in-game targeting or UI presses. ForceTouchLevel is set
 * from outside. When UpdateInGameTouch is called repeatedly during a held press in play, it picks
 * a touch target once, follows the touch, and resets the target on release. ForceTouchPress sends
 * the press to the hovered UI object, and ForceTouchEnd clears both the level and the lock.
 */
using UnityEngine;

public class TouchController
{
    public bool IsForceTouchPress
    {
        get { return m_eForceTouchLevel != eFORCE_TOUCH_LEVEL.NONE; }
    }
    public eFORCE_TOUCH_LEVEL ForceTouchLevel
    {
        get { return m_eForceTouchLevel; }
        set { m_eForceTouchLevel = value; }
    }
    
    public TouchController()
    {
        m_bIsLockForceTouch = false;
        m_bIsInGameTouchZoom = false;
        m_bEnableForceTouchTarget = NativeUtils.isForceTouch();
        m_eForceTouchLevel = eFORCE_TOUCH_LEVEL.NONE;
    }

    public void Update()
    {

    }

    /// <summary>
    /// Zoom is allowed only while the wave direction has not ended, the state is PLAY, no special
    /// direction is running and the pointer is not over UI.
    /// </summary>
    public bool IsInGamePressZoomAble()
    {
        if( InGameLoader.m_cInGameMain.IsWaveDirectionEnd() == true )
        {
            return false;
        }

        
        //PLAY 상태일때 터치 가능
        if( GlobalVariables.g_eInGameState == eINGAMESTATS.PLAY &&
           GlobalVariables.g_bSpecialDirectionTiming == false )
        {
            if (UICamera.isOverUI == false)
              return true;
        }

        return false;
    }

    #region Public Variable
    public bool m_bIsInGameTouchZoom; //zoom했을때 target변경
    public bool m_bIsLockForceTouch;
    #endregion //Public Variable

    #region Private Variable / Method
    private eFORCE_TOUCH_LEVEL m_eForceTouchLevel;
    private static float PRESSING_CHECK_VALUE;
    private GameObject m_gObjForceTouchStart;
    #endregion //Private Variable / Method

    public void UpdateInGameTouch()
    {
        if (IsForceTouchPress == true)
        {
            if (IsInGamePressZoomAble() == true)
            {
                // The flag makes target selection and vibration happen once per press. While the
                // press is held but zoom is not allowed, the flag stays as it is.
                if (m_bIsInGameTouchZoom == false)
                {
                    m_bIsInGameTouchZoom = true;
                    InGameLoader.m_cInGameMain.SetTouchTarget();
                    NativeUtils.vibrate();
                }
                InGameLoader.m_cInGameMain.UpdateTouchNearPosition();
            }
        }
        else
        {
            if (m_bIsInGameTouchZoom == true)
            {
                InGameLoader.m_cInGameMain.ReSetTouchTarget();
            }
            m_bIsInGameTouchZoom = false;
        }
    }

    public bool m_bEnableForceTouchTarget;
    public void ForceTouchPress()
    {
        Debug.Log("Level = " + m_eForceTouchLevel.ToString());
        //InGame에서는 Pressing이 계속 들어가기 때문에
        if ( m_bIsLockForceTouch == true)
        {
            m_eForceTouchLevel = eFORCE_TOUCH_LEVEL.NONE;
            m_gObjForceTouchStart = null;
            return;
        }

        if (UICamera.isOverUI == true)
        {   
            if ( UICamera.hoveredObject != null )
            {
                // The object is captured only at LEVEL_1. At higher levels it keeps receiving the
                // press even if the pointer has moved to another object.
                if (m_eForceTouchLevel == eFORCE_TOUCH_LEVEL.LEVEL_1)
                    m_gObjForceTouchStart = UICamera.hoveredObject;

                if (m_gObjForceTouchStart != null)
                {
                    UIOneButtonInstance uiObj = m_gObjForceTouchStart.GetComponentInChildren<UIOneButtonInstance>();
                    if (uiObj != null)
                        uiObj.OnPressEvent();

                    m_gObjForceTouchStart.SendMessage("OnHover", null, SendMessageOptions.DontRequireReceiver);   
                }
            }
        }
    }
    
    public void ForceTouchEnd()
    {
        Debug.Log("ForceTouchEnd");
        
        m_bIsLockForceTouch = false;
        // m_gObjForceTouchStart is kept here and is replaced at the next LEVEL_1 press.
        m_eForceTouchLevel = eFORCE_TOUCH_LEVEL.NONE;
    }
}
