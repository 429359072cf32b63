using System;
using System.Collections.Generic;
using UnityEngine;

public class PacketStructures
{
    public PacketStructures() { }

    /// <summary>
    /// Returns null when the value is not a Dictionary&lt;string, object&gt;. Otherwise it builds a
    /// new T and lets T's Set override fill it. The ref argument is never reassigned.
    /// </summary>
    public static T getObjectType<T>(ref System.Object _dicObject) where T: StructureBase, new()
    {
        Dictionary<string, System.Object> dic = _dicObject as Dictionary<string, System.Object>;
        if (dic == null)
            return null;

        //생성자 사용
        T temp = new T();
        temp.Set(ref dic);
        return temp;
    }

    /// <summary>
    /// A non-list gives null and an empty list gives an empty list. Elements that are not
    /// dictionaries are skipped, so the result can be shorter than the input.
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

            objectStruct = new T();
            objectStruct.Set(ref dic);
            objectStructs.Add(objectStruct);
        }
        return objectStructs;
    }

    /// <summary>
    /// Each element is turned into text with ToString, and empty strings are dropped.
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
            objectStruct = obj.ToString();
            if (objectStruct == null || objectStruct.Length <= 0)
            {
                continue;
            }
            objectStructs.Add(objectStruct);
        }
        return objectStructs;
    }
}
