/*
 * Once the loader's in-game instance and its pause button exist, turns on the auto-skill UI flag,
 * then greys the pause button and disables its collider.
 */
using UnityEngine;

public class InGameMainTest : InGameMain
{
    private bool bSet;

    private void LateUpdate()
    {
        var ingame = InGameLoader.m_cInGameMain;

        if (ingame == null)
            return;

        if (ingame.m_goPauseBtnUI == null)
            return;

        // bSet is set only after a UISprite is found, so the flag is re-applied each frame until
        // then.
        if (bSet)
            return;

        ingame.m_bAutoSkillUIEnable = true;

        UISprite button = ingame.m_goPauseBtnUI.GetComponentInChildren<UISprite>();
        if (button != null)
        {
            button.color = Color.gray;
            // The collider is read from the sprite's parent object, not from the sprite itself.
            BoxCollider buttonCol = button.gameObject.transform.parent.gameObject.GetComponent<BoxCollider>();
            if (buttonCol != null)
            {
                buttonCol.enabled = false;
            }
            bSet = true;
        }
    }
}
