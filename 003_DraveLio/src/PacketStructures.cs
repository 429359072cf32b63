/*
 * Helpers that turn decoded reply objects into StructureBase subclasses, alongside nested classes
 * of name, key and result-code constants. getObjectType builds one new T from a dictionary by
 * calling its Set override. getObjectListType does the same for each dictionary in a list, and
 * getObjectStringList collects a list's non-empty string forms. Each helper returns null when its
 * input is not the expected collection type, so callers can tell a wrongly shaped value from an
 * empty list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PacketStructures
{
    #region names of the guild and account replies (values the code does not fix carry their own name)
    /// <summary>Result codes: 0 is success, as in every other reply.</summary>
    public static class ePacketResultCode
    {
        public const int eSUCCESS = 0;
    }

    /// <summary>Guild request names of PacketGuild; those the guild screens send are their NetworkInstance keys.</summary>
    public static class ePacketType_Guild
    {
        public const string ePACKET_C_1901 = "GCGuildCreate";
        public const string ePACKET_C_1902 = "ePACKET_C_1902";
        public const string ePACKET_C_1903 = "ePACKET_C_1903";
        public const string ePACKET_C_1904 = "ePACKET_C_1904";
        public const string ePACKET_C_1905 = "ePACKET_C_1905";
        public const string ePACKET_C_1906 = "ChangeGuildMemberGrade";
        public const string ePACKET_C_1907 = "ePACKET_C_1907";
        public const string ePACKET_C_1908 = "ePACKET_C_1908";
        public const string ePACKET_C_1909 = "GET_GUILD_INFOMATION";
        public const string ePACKET_C_1910 = "ePACKET_C_1910";
        public const string ePACKET_C_1911 = "ePACKET_C_1911";
        public const string ePACKET_C_1912 = "ePACKET_C_1912";
        public const string ePACKET_C_1913 = "ePACKET_C_1913";
        public const string ePACKET_C_1914 = "ePACKET_C_1914";
        public const string ePACKET_C_1915 = "ePACKET_C_1915";
        public const string ePACKET_C_1916 = "ePACKET_C_1916";
        public const string ePACKET_C_1917 = "ePACKET_C_1917";
        public const string ePACKET_C_1918 = "ePACKET_C_1918";
        public const string ePACKET_C_1919 = "ePACKET_C_1919";
        public const string ePACKET_C_1920 = "ePACKET_C_1920";
        public const string ePACKET_C_1921 = "ePACKET_C_1921";
        public const string ePACKET_C_1922 = "ePACKET_C_1922";
        public const string ePACKET_C_1923 = "ePACKET_C_1923";
        public const string ePACKET_C_1924 = "ePACKET_C_1924";
        public const string ePACKET_C_1925 = "ePACKET_C_1925";
    }

    /// <summary>Request and reply keys.</summary>
    public static class ePacketValue
    {
        public const string eGUILD = "eGUILD";
        public const string eHERO_DATA_1 = "eHERO_DATA_1";
        public const string eHERO_DATA_2 = "eHERO_DATA_2";
        public const string eHERO_DATA_3 = "eHERO_DATA_3";
        public const string eHERO_DATA_4 = "eHERO_DATA_4";
        public const string eMSG = "eMSG";
        public const string ePASSWD = "ePASSWD";
        public const string eRESULT = "eRESULT";
        public const string eSTEP = "eSTEP";
        public const string eSUCCESS_MSG = "eSUCCESS_MSG";
        public const string eTYPE = "eTYPE";
        public const string eUSER_SEQ = "eUSER_SEQ";
    }

    /// <summary>Keys the client adds to a reply.</summary>
    public static class ePacketValue_Dummy
    {
        public const string eKEY_POPUP_DATA = "eKEY_POPUP_DATA";
    }

    /// <summary>Guild request and reply keys of PacketGuild.</summary>
    public static class ePacketValue_Guild
    {
        public const string eCHANNEL = "eCHANNEL";
        public const string eCM_FLAG = "eCM_FLAG";
        public const string eCOMMENT = "eCOMMENT";
        public const string eCONFIRM = "eCONFIRM";
        public const string eDATA = "eDATA";
        public const string eExchange_type = "eExchange_type";
        public const string eGUILD_ALL = "eGUILD_ALL";
        public const string eGUILD_AUTH = "eGUILD_AUTH";
        public const string eGUILD_NAME = "eGUILD_NAME";
        public const string eGUILD_SEQ = "eGUILD_SEQ";
        public const string eGUILD_USER_LIST = "eGUILD_USER_LIST";
        public const string eINTRO = "eINTRO";
        public const string eJOIN_LIST = "eJOIN_LIST";
        public const string eMEMBER_SEQ = "eMEMBER_SEQ";
        public const string eMSG = "eMSG";
        public const string eMY_GUILD_INFO = "eMY_GUILD_INFO";
        public const string eREG_CHARGE = "eREG_CHARGE";
        public const string eREQUEST_SEQ = "eREQUEST_SEQ";
        public const string eREQUEST_TYPE = "eREQUEST_TYPE";
        public const string eTARGET_GUILD_SEQ = "eTARGET_GUILD_SEQ";
        public const string eTARGET_USER_SEQ = "eTARGET_USER_SEQ";
    }
    #endregion

    public PacketStructures() { }

    /// <summary>
    /// The as-cast gives null both for a null input and for an object of another type. The new()
    /// constraint lets the method build T before Set fills it.
    /// </summary>
    public static T getObjectType<T>(ref System.Object _dicObject) where T: StructureBase, new()
    {
        Dictionary<string, System.Object> dic = _dicObject as Dictionary<string, System.Object>;
        if (dic == null)
            return null;

        //생성자 사용
        T temp = new T();
        // Set ignores keys that T does not know. A dictionary holding none of them still yields a
        // T with default values, not null.
        temp.Set(ref dic);
        return temp;
    }

    /// <summary>
    /// Elements that are not dictionaries are skipped, so the result can be shorter than the input.
    /// [dict, 5, dict] yields two items, and a list with no dictionaries yields an empty list.
    /// </summary>
    public static List<T> getObjectListType<T>(ref System.Object _object) where T : StructureBase, new()
    {
        List<object> objectList = _object as List<object>;
        if (objectList == null)
            return null;

        var objectStructs = new List<T>();
        T objectStruct = null;
        
        Dictionary<string, System.Object> dic = null;
        foreach(var obj in objectList)
        {
            dic = obj as Dictionary<string, System.Object>;
            if(dic == null) {
                continue;
            }

            // Each element gets a fresh T. Reusing objectStruct would make every list entry the
            // same instance.
            objectStruct = new T();
            objectStruct.Set(ref dic);
            objectStructs.Add(objectStruct);
        }
        return objectStructs;
    }

    /// <summary>
    /// Nulls and values whose ToString is empty are dropped: ["a", null, "", 7] becomes ["a", "7"].
    /// </summary>
    public static List<string> getObjectStringList(ref System.Object _object)
    {
        List<object> objectList = _object as List<object>;
        if (objectList == null)
            return null;

        var objectStructs = new List<string>();
        string objectStruct = String.Empty;

        foreach (var obj in objectList)
        {
            objectStruct = obj != null ? obj.ToString() : null;
            if (objectStruct == null || objectStruct.Length <= 0)
            {
                continue;
            }
            objectStructs.Add(objectStruct);
        }
        return objectStructs;
    }
}
