using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using App.StaticHolders;

public class PacketPersonalTown : PacketBase
{
    public PacketPersonalTown() : base() { }

    public override void sendPacket(params object[] _arglist)
    {
        if (_arglist.Length <= 0 || _arglist[0] == null)
            return;

        m_dicSendValues.Clear();

        string strCmdType = _arglist[0].ToString();
        if (strCmdType == null || strCmdType.Length <= 0)
        {
            Debug.LogError("");
            return;
        }

        m_strPacketURL = Settings.GAME_SERVER_URL + strCmdType;


        switch (strCmdType)
        {
            case PacketDefine.LODResourceHandler.LOAD_RESOURCE: //Extra Key로 빌딩 번호 필요
                {
                    if (_arglist[1] == null)
                    {
                        Debug.LogError("");
                        return;
                    }
                    sendPacketTownBuildingId((object[])_arglist[1]);
                }
                break;
            case PacketDefine.LODResourceHandler.NIGHTWATCH: //Extra Key로 빌딩 번호 필요
                {
                    if (_arglist[1] == null)
                    {
                        Debug.LogError("");
                        return;
                    }
                    sendPacketTownBuildingId((object[])_arglist[1]);
                }
                break;
        }


        base.sendPacket();
    }

    private void sendPacketTownBuildingId(object[] _objList)
    {
        string TownBuilding_Id = "";
        TownBuilding_Id = _objList[0].ToString();

        if(TownBuilding_Id != null && TownBuilding_Id.Length > 0)
        {
            m_dicSendValues.Add(PacketDefine.LODResourceHandler.BUILDING_ID, TownBuilding_Id);
        }
    }

    public override void recvPacket(params object[] _arglist)
    {
        base.recvPacket(_arglist);
    }

    protected override IEnumerator Process()
    {
        string strResult = m_strResponseString;
        if (Debug.isDebugBuild) Debug.Log("PacketPersonalTown :     " + strResult);

        string strKey = "";
        string strValue = "";

        int iErrorCode = -1;
        if (strResult != null)
        {
            if (strResult.Length > 0)
            {
                m_dicObjects = Json.Deserialize(strResult) as Dictionary<string, object>;
                if (m_dicObjects != null)
                {
                    List<ProductGetObject> productGetList = ProductGetObjectListHolder.ProductGetObjectList;

                    foreach (KeyValuePair<string, object> pair in m_dicObjects)
                    {
                        //초기화
                        strKey = "";
                        strValue = "";


                        if (pair.Key != null && pair.Value != null)
                        {
                            strKey = pair.Key.ToString();
                            strValue = pair.Value.ToString();

                            if (strKey != null && strKey.Length > 0 && strValue != null && strValue.Length > 0)
                            {
                                switch (strKey)
                                {
                                    case PacketDefine.eCommon.RESULT_MSG:
                                        {
                                            iErrorCode = int.Parse(strValue);
                                            if (iErrorCode != 0)
                                            {
                                                PacketFailCode(iErrorCode, eUI_InstanceType.EUI_NONE);
                                                this.m_strPacketURL = string.Empty;
                                                yield break;
                                            }
                                        }
                                        continue;
                                    case PacketDefine.eCommon.ERROR_MSG:
                                        {
                                            if (strValue != "")
                                            {
                                                UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, strValue, false, string.Empty, true, true, false, "", true);
                                                this.m_strPacketURL = string.Empty;
                                                yield break;
                                            }
                                        }
                                        continue;
                                }
                                
                                
                                switch (m_strPacketName)
                                {

                                    case PacketDefine.LODResourceHandler.LOAD_RESOURCE:
                                        {
                                            switch (strKey)
                                            {
                                                case "LODResource":
#if UNITY_EDITOR
                                                    Debug.Log("LODResourceHandler :" + " " + strKey + "값은 현재 LODResourceHandler url = " + m_strResponseString);
#endif
                                                    break;
                                                case "Pass_version":
#if UNITY_EDITOR
                                                    Debug.Log("LODResourceHandler :" + " " + strKey + "값은 =" + strValue);
#endif
                                                    break;
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }

                    switch (m_strPacketName)
                    {              
                        case PacketDefine.LODResourceHandler.LOAD_TOWN:
                            {
                                StartCoroutine(StartSuccessFunc(productGetList));
                                this.m_strPacketURL = string.Empty;
                            } yield break;


                        default:
                            {
                                StartCoroutine(StartSuccessFunc());
                                this.m_strPacketURL = string.Empty;
                            } yield break;
                    }
                }
            }
        }

        Debug.Log("Store Receive Error : " + this.m_strPacketURL);
        StartCoroutine(StartFailFunc());
        this.m_strPacketURL = string.Empty;
    }
    
}
