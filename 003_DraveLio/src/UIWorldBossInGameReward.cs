/*
 * Holds the reward screen's labels and per-user profile and name arrays. Its button handlers take
 * the sender GameObject and do nothing.
 */
using UnityEngine;
using COMMONTYPE;

public class UIWorldBossInGameReward : MonoBehaviour
{
    public UILabel m_lblRewardGroupText;
    public UILabel m_lblRewardSelectEndText;

    public UISprite[] m_arrSprProfile;
    public UILabel[]  m_arrlblUserName;

    public UILabel m_lblAutoMoveText;

    public void OnLobby(GameObject _gObjsender)
    {
    }

    public void OnWorldBoss(GameObject _gObjsender)
    {
    }

    public void OnRetry(GameObject _gObjsender)
    {
    }
}
