/*
 * Logs parse errors to the Unity console and adds every non-empty value of each parsed row to
 * ChatManager's chat filter list.
 */
using UnityEngine;


public class SlangDataParser : DataParser
{
    public SlangDataParser() : base()
    {

    }

    protected override void errorProcess(string _strErrMsg)
    {
        Debug.LogError(_strErrMsg);
    }

    protected override void detailParsing(string[] _strKeys, string[] _strValues)
    {
        foreach (string str in _strValues)
        {
            if (string.IsNullOrEmpty(str))
                continue;

            bool bNewlAdded = ChatManager.Instance.AddFilterList(str);
        }
    }
}
