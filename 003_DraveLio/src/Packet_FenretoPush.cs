/*
 * Sends push-notification settings requests and reads their replies. sendPacket takes a member
 * auth ID and an object array whose first element is the method type. GET appends config, client
 * and device segments to the URL, POST sends six values as a JSON body, and both add headers and
 * queue a request on NetManager with recvFucntion as the callback. The method type is kept in
 * m_eCurrentType, so Process, run on the response string, knows whether to copy the returned
 * settings into SDKManager before calling StartSuccessFunc or StartFailFunc.
 */
using Debug = UnityEngine.Debug;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using LitJson;

public class Packet_FenretoPush : PacketBase
{
    // 현재 수행하고 있는 Method Type
    private NetManager.eMETHODTYPE m_eCurrentType = NetManager.eMETHODTYPE.NONE;

    /// <summary>
    /// _arglist[0] is the member auth ID appended to the base URL. _arglist[1] is an object array:
    /// element 0 is the method type as an int, followed by three ID strings for GET or six values
    /// for POST.
    /// </summary>
    public override void sendPacket(params object[] _arglist)
    {
        if (_arglist.Length <= 0) return;
        if (_arglist[0] == null) return;

        string strMemberAuthID = "";
        string strPostJSONString = "";
        string strGCMRegistrationID = "";

        // Cleared on each call because the POST branch fills it with Dictionary.Add, which throws
        // on a key left over from a previous call.
        m_dicSendValues.Clear();
        Dictionary<string, string> dicRequestHeaders = null;
        
        strMemberAuthID = _arglist[0].ToString();
        if (string.IsNullOrEmpty(strMemberAuthID)) return;

        if ( Settings.USE_FENRETO_API_USE_DEV )
            m_strPacketURL = "http://alpha-push-api.game.example/v1/games/<DEV_GAME_ID>/";
        else
            m_strPacketURL = "https://push-api.game.example/v1/games/<GAME_ID>/";

        m_strPacketURL += strMemberAuthID;

        // From here on, any null or empty value returns before a request is queued and before
        // NetManager.start is called.
        if (_arglist[1] == null) return;

        Object[] objSendValues = (Object[])_arglist[1];

        // Stored in the field rather than a local because Process reads it later, when the
        // response arrives.
        m_eCurrentType = (NetManager.eMETHODTYPE)((int)objSendValues[0]);

        switch (m_eCurrentType)
        {
            case NetManager.eMETHODTYPE.GET:
                
                if (objSendValues[1] == null) return;
                strPostJSONString = objSendValues[1].ToString();
                if (string.IsNullOrEmpty(strPostJSONString)) return;
                Debug.Log("<color=yellow>" + "GAME_UUID : " + strPostJSONString);
                // Example: values "g", "c" and "d" turn the URL into
                // base/authID/config/g/client/c/device/d.
                m_strPacketURL += ("/" + "config/" + strPostJSONString);

                if (objSendValues[2] == null) return;
                strPostJSONString = objSendValues[2].ToString();
                if (string.IsNullOrEmpty(strPostJSONString)) return;
                Debug.Log("<color=yellow>" + "CLIENT_ID : " + strPostJSONString);
                m_strPacketURL += ("/" + "client/" + strPostJSONString);

                if (objSendValues[3] == null) return;
                strPostJSONString = objSendValues[3].ToString();
                if (string.IsNullOrEmpty(strPostJSONString)) return;
                Debug.Log("<color=yellow>" + "DEVICE_ID : " + strPostJSONString);
                m_strPacketURL += ("/" + "device/" + strPostJSONString);

                Debug.Log(m_strPacketURL);

				dicRequestHeaders = new Dictionary<string, string> ();
				dicRequestHeaders.Add ("Content-Type", "application/json");
				dicRequestHeaders.Add ("MEMBER_SECRET", "<MEMBER_SECRET>"); 


				// GET sends no body; the response comes back through recvFucntion.
				NetManager.Instance.addRequest(NetManager.eMETHODTYPE.GET, m_strPacketURL, null, dicRequestHeaders, new NetManager.RequestDelegate(this.recvFucntion));
                break;
            case NetManager.eMETHODTYPE.POST:
                
                if (objSendValues[1] == null) return;
                strPostJSONString = objSendValues[1].ToString();
                if (string.IsNullOrEmpty(strPostJSONString)) return;
                Debug.Log("<color=yellow>" + "GAME_UUID : " + strPostJSONString);
                m_dicSendValues.Add("game_uuid", strPostJSONString);

                if (objSendValues[2] == null) return;
                strPostJSONString = objSendValues[2].ToString();
                if (string.IsNullOrEmpty(strPostJSONString)) return;
                Debug.Log("<color=yellow>" + "CLIENT_ID : " + strPostJSONString);
                m_dicSendValues.Add("client_id", strPostJSONString);

                if (objSendValues[3] == null) return;
                strPostJSONString = objSendValues[3].ToString();
                if (string.IsNullOrEmpty(strPostJSONString)) return;
                Debug.Log("<color=yellow>" + "DEVICE_ID : " + strPostJSONString);
                m_dicSendValues.Add("device_id", strPostJSONString);

                if (objSendValues[4] == null) return;
                strPostJSONString = objSendValues[4].ToString();
                if (string.IsNullOrEmpty(strPostJSONString)) return;
                Debug.Log("<color=yellow>" + "PLAY_OS : " + strPostJSONString);
                m_dicSendValues.Add("mkt_push_set_status", strPostJSONString);

                if (objSendValues[5] == null) return;
                strPostJSONString = objSendValues[5].ToString();
                if (string.IsNullOrEmpty(strPostJSONString)) return;
                Debug.Log("<color=yellow>" + "PUSH_NIGHT_STATE : " + strPostJSONString);
                m_dicSendValues.Add("ingame_push_set_status", strPostJSONString); 

                if (objSendValues[6] == null) return;
                strPostJSONString = objSendValues[6].ToString();
                if (string.IsNullOrEmpty(strPostJSONString)) return;
                Debug.Log("<color=yellow>" + "REGISTRATION_ID : " + strPostJSONString);
                m_dicSendValues.Add("nightly_alarm_set_status", strPostJSONString);


                // The six entries are serialized into one JSON object and sent as UTF-8 bytes.
                strGCMRegistrationID = JsonMapper.ToJson(m_dicSendValues);
                Debug.Log(strGCMRegistrationID);

				dicRequestHeaders = new Dictionary<string, string> ();
				dicRequestHeaders.Add ("Content-Type", "application/json");
				dicRequestHeaders.Add ("MEMBER_SECRET", "<MEMBER_SECRET>"); 
				Encoding encoding = new UTF8Encoding ();

				NetManager.Instance.addRequest(NetManager.eMETHODTYPE.POST, m_strPacketURL, encoding.GetBytes(strGCMRegistrationID), dicRequestHeaders, new NetManager.RequestDelegate(this.recvFucntion));
                break;
        }

        // Runs after the switch, so a method type other than GET or POST still starts NetManager
        // even though this call added no request.
        NetManager.Instance.start(NetManager.eNETSYNCTYPE.ASYNCHRONOUS);
    }
    public override void recvPacket(params object[] _arglist)
    {
        base.recvPacket(_arglist);
    }
    
    protected override IEnumerator Process()
    {
        string strRecvData = m_strResponseString;
        Debug.ColorLog(strRecvData, "FENRETO_PUSH_RESULT");

        string strKey = "";
        string strValue = "";
        
        // A null or empty response, or one that does not parse to a JSON object, goes to
        // StartFailFunc.
        if (strRecvData != null && strRecvData.Length > 0)
        {
            m_dicObjects = Json.Deserialize(strRecvData) as Dictionary<string, System.Object>;

            if (m_dicObjects != null)
            {
                Dictionary<string, System.Object>.Enumerator iterRecv = m_dicObjects.GetEnumerator();

                while (iterRecv.MoveNext())
                {
                    KeyValuePair<string, System.Object> kvpTemp = iterRecv.Current;
                    strKey = "";
                    strValue = "";

                    // Entries with a null key or value, or whose text is empty, are skipped
                    // without failing the whole reply.
                    if( kvpTemp.Key == null || kvpTemp.Value == null )
                    {
                        continue;
                    }

                    strKey = kvpTemp.Key.ToString();
                    strValue = kvpTemp.Value.ToString();

                    if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
                    {
                        continue;
                    }

                    switch (strKey)
                    {
                        case "is_success":       // 전송 결과 
                            // Boolean.Parse accepts only true or false text, in any case, and
                            // throws on anything else. A false result stops processing at once,
                            // and the yield break also skips the URL reset at the end.
                            bool isSuccess = System.Boolean.Parse(strValue);
                            if (!isSuccess)
                            {
                                StartCoroutine(StartFailFunc(0));
                                yield break;
                            }
                            break;
                        case "msg":             // 서버에서 보내준 Message
                            Debug.Log(strValue);
                            break;
                    }

                    System.Object objValue = kvpTemp.Value;

                    switch (m_eCurrentType)
                    {
                        case NetManager.eMETHODTYPE.GET:
                            // Only GET replies update the SDKManager flags; POST replies go
                            // through the is_success check above and nothing more.
                            switch (strKey)
                            {
                                case "nightly_alarm_set_status" :   // 야간 알림 설정 상태
                                    SDKManager.PUSH_NIGHT_NOTICE_STATE = System.Boolean.Parse(objValue.ToString());
                                    break;
                                case "mkt_push_set_status":         // 게시물 알림 설정 상태
                                    SDKManager.PUSH_NOTICE_STATE = System.Boolean.Parse(objValue.ToString());
                                    break;
                                case "ingame_push_set_status":        // 인게임 알림 설정상태
                                    SDKManager.PUSH_INGAME_STATE = System.Boolean.Parse(objValue.ToString());
                                    break;
                            }
                            break;
                        case NetManager.eMETHODTYPE.POST:
                            break;

                    }
                }

                // Success is reported after the loop even when the reply had no is_success key.
                StartCoroutine(StartSuccessFunc(0));
            }
            else
            {
                StartCoroutine(StartFailFunc(0));
            }
        }
        else
        {
            StartCoroutine(StartFailFunc(0));
        }

        m_strPacketURL = string.Empty;
        
        yield return null;
    }
}
