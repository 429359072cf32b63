/*
 * Pairs an ID string with a message string; the constructor sets both at once.
 */
using UnityEngine;
using System.Timers;

internal struct sChatDelegateInfo
{
    public string m_strID;
    public string m_strMsg;

    public sChatDelegateInfo( string _strID, string _strMsg )
    {
        m_strID = _strID;
        m_strMsg = _strMsg;
    }
};
