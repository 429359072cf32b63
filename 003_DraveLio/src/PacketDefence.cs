/*
 * Builds and sends the defence-mode requests (enter, reward, end) and applies the server's replies
 * to the player's data. sendPacket takes the command name in slot 0 and, for reward and end, an
 * object array of values in slot 1. It sets m_strPacketURL from Settings.GAME_SERVER_URL plus the
 * command, fills m_dicSendValues and hands off to base.sendPacket. Process parses
 * m_strResponseString as JSON, stops early on a nonzero return code or an error message, and
 * otherwise applies fields according to m_strPacketName. m_strPacketURL is cleared before each
 * yield break.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 디펜스
/// Defence
/// </summary>
public class PacketDefence : PacketBase
{
    public override void sendPacket(params object[] _arglist)
    {
        // At least the command name is required; without it nothing is sent and m_dicSendValues is
        // left untouched.
        if (_arglist.Length <= 0)
            return;

        if (_arglist[0] == null)
            return;

        // Cleared so that parameters from an earlier send on this instance are not carried into
        // this request.
        m_dicSendValues.Clear();

        string command = _char.ToString((int)_char.E_String.EMPTY_STRING);
        string value   = _char.ToString((int)_char.E_String.EMPTY_STRING);

        command = _arglist[0].ToString();
        if (null == command || 0 >= command.Length)
            return;

        // The URL is set before the switch, so a command the switch does not recognise is still
        // sent, with no parameters.
        m_strPacketURL = Settings.GAME_SERVER_URL + command;
        switch (command)
        {
            case _packetdef.PKDEF_DEFENCE_MODE_ENTER:
                break;

            case _packetdef.PKDEF_DEFENCE_REWARD:
                if (_arglist[1] == null)
                    return;

                // Slot 1 must be an object array whose element 0 is the client id, which is stored
                // as an int.
                value = ((object[])_arglist[1])[0].ToString(); // CID
                if (value != null && 0 < value.Length)
                    m_dicSendValues.Add(_packetdef.PKDEF_PARAM_REQ_CLIENT_ID, int.Parse(value));
                break;

            case _packetdef.PKDEF_DEFENCE_END:
                if (_arglist[1] == null)
                    return;

                value = ((object[])_arglist[1])[0].ToString(); // CID
                if (value != null && 0 < value.Length)
                    m_dicSendValues.Add(_packetdef.PKDEF_PARAM_REQ_CLIENT_ID, int.Parse(value));

                // For end, slot 1 holds client id, score and gold in that order; for example, new
                // object[] { 7, 1200, 50 } adds three int parameters.
                value = ((object[])_arglist[1])[1].ToString(); // EXPSCORE
                if (value != null && 0 < value.Length)
                    m_dicSendValues.Add(_packetdef.PKDEF_PARAM_REQ_DEFENCE_SCORE, int.Parse(value));

                value = ((object[])_arglist[1])[2].ToString(); // GOLD
                if (value != null && 0 < value.Length)
                    m_dicSendValues.Add(_packetdef.PKDEF_PARAM_REQ_DEFENCE_GOLD, int.Parse(value));
                break;

            default:
                break;
        }

        // The base is called without arguments; the request is described only by m_strPacketURL
        // and m_dicSendValues.
        base.sendPacket();
    }

    public override void recvPacket(params object[] _arglist)
    {
        base.recvPacket(_arglist);
    }

    /// <summary>
    /// 서버의 응답을 각자 타입의 Packet 으로 정리하는 처리
    /// Process in each type of Packet from a server's response.
    /// </summary>
    protected override IEnumerator Process()
    {
        string strResponseJSon = m_strResponseString;

        Debug.ColorLog(strResponseJSon, "magenta");

        string strKey = _char.ToString((int)_char.E_String.EMPTY_STRING);
        string strValue = _char.ToString((int)_char.E_String.EMPTY_STRING);

        // Stays -1 if the reply has no return-code key, because the loop does not require that
        // key.
        int returnCode = -1;

        // Stays -1 unless an end reply contains the gold key, and in that case -1 is what the
        // achievement update and the success callback receive.
        int rewardGold = -1;

        if (null != strResponseJSon && 0 < strResponseJSon.Length)
        {
            m_dicObjects = Json.Deserialize(strResponseJSon) as Dictionary<string, object>;
            if (null != m_dicObjects)
            {
                foreach (KeyValuePair<string, object> entry in m_dicObjects)
                {
                    strKey = _char.ToString((int)_char.E_String.EMPTY_STRING);
                    strValue = _char.ToString((int)_char.E_String.EMPTY_STRING);

                    if (null == entry.Key || null == entry.Value)
                        continue;

                    strKey = entry.Key.ToString();
                    strValue = entry.Value.ToString();

                    // Entries with an empty key or value are skipped entirely, so they are neither
                    // checked as headers nor applied.
                    if (null == strKey || 0 >= strKey.Length || null == strValue || 0 >= strValue.Length)
                        continue;

                    switch (strKey)
                    {
                        case _packetdef.PKDEF_HEADER_KEY_RETURN_CODE:
                            // A nonzero code ends the coroutine at once: the remaining entries are
                            // not read and this class starts neither the success nor the fail
                            // callback. Entries read before it have already been applied.
                            returnCode = int.Parse(strValue);
                            if (0 != returnCode)
                            {
                                PacketFailCode(returnCode, eUI_InstanceType.EUI_NONE);
                                m_strPacketURL = string.Empty;
                                yield break;
                            }
                            // continue keeps header keys out of the per-packet switch below.
                            continue;

                        case _packetdef.PKDEF_HEADER_KEY_ERROR_MSG:
                            // A message equal to the NULL_SMALL string means no error; any other
                            // text is shown in a one-button popup and processing stops.
                            if (strValue != _char.ToString((int)_char.E_String.NULL_SMALL))
                            {
                                UIPopup_Default popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, strValue,
                                    false, string.Empty, true, true, false, string.Empty, true);
                                m_strPacketURL = string.Empty;
                                yield break;
                            }
                            continue;

                        default:
                            break;
                    }

                    // Copied into a local because getObjectType takes its argument by ref.
                    object bodyObj = entry.Value;
                    switch (m_strPacketName)
                    {
                        case _packetdef.PKDEF_DEFENCE_MODE_ENTER:
                            if (strKey == _packetdef.PKDEF_PARAM_RESP_JOIN_COUNT)
                            {
                                UserInfo.getInstance().DefenceModeJoinCount = short.Parse(strValue);
                            }
                            break;

                        case _packetdef.PKDEF_DEFENCE_REWARD:
                            break;

                        case _packetdef.PKDEF_DEFENCE_END:
                            if (strKey == _packetdef.PKDEF_PARAM_RESP_GOLD)
                            {
                                rewardGold = UserInfo.getInstance().m_cAccountInfo.gold;
                                AccountInfo accountInfo = PacketStructures.getObjectType<AccountInfo>(ref bodyObj);
                                UserInfo.getInstance().setAccountInfo(accountInfo);
                                // The gold value is saved before the account info is replaced, and
                                // the reward is the difference; for example, 300 before and 350
                                // after gives 50.
                                rewardGold = UserInfo.getInstance().m_cAccountInfo.gold - rewardGold;
                            }
                            break;

                        default:
                            break;
                    }
                }

                switch (m_strPacketName)
                {
                    case _packetdef.PKDEF_DEFENCE_MODE_ENTER:
                    case _packetdef.PKDEF_DEFENCE_REWARD:
                        break;

                    case _packetdef.PKDEF_DEFENCE_END:
                        ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.DEFENCE,
                            AchievementGuideInfo.eConditionType.GOLD,
                            AchievementGuideInfo.eActionType.OBTAIN_COUNT,
                            rewardGold,
                            AchievementGuideInfo.eGradeType.NONE,
                            null);
                        // End uses the overload that takes the gained gold and returns here, so
                        // the general StartSuccessFunc call below is not also started.
                        StartCoroutine(StartSuccessFunc(rewardGold));
                        m_strPacketURL = string.Empty;
                        yield break;

                    default:
                        break;
                }

                StartCoroutine(StartSuccessFunc());
            }
            else
            {
                // A reply that is not a JSON object counts as a failure too.
                StartCoroutine(StartFailFunc());
            }
        }
        else
        {
            // Reached when the response string is null or empty.
            StartCoroutine(StartFailFunc());
        }

        m_strPacketURL = string.Empty;

        yield break;
    }
}
