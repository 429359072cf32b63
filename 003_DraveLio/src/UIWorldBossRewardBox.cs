/*
 * Only holds the reward box sprites and cost label.
 */
using UnityEngine;
using COMMONTYPE;
public class UIWorldBossRewardBox : MonoBehaviour
{
    public UISprite m_sprRewardBox;
    public UISprite m_sprBoxBright;
    public UILabel m_lblCostValue;
}
