/*
 * Logs parse errors to the Unity console and, for each parsed row, steps through its values,
 * passing over the empty ones.
 */
using UnityEngine;


public class BanNameDataParser : DataParser
{
    public BanNameDataParser () : base()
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
        }
    }
}
