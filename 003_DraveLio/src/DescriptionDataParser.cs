/// <summary>
/// Turns each parsed row into one description entry. Values are paired with keys by position: the
/// value under key T and the value under key M are kept, other keys are ignored, and the pair is
/// handed to the DescriptionManager singleton. A null value or key is skipped, but the position
/// still advances so later pairs stay aligned. If a key is missing from a row, its part stays an
/// empty string. If a key appears twice, the later value wins.
/// </summary>
public class DescriptionDataParser : DataParser
{
	public DescriptionDataParser() : base()
	{

	}

	protected override void errorProcess(string _strErrMsg)
	{
		UnityEngine.Debug.LogError(_strErrMsg);
	}
	
	protected override void detailParsing(string[] _strKeys, string[] _strValues)
    {
        DescriptionManager cDescriptionManager = DescriptionManager.getInstance();
        string _strT = string.Empty;
        string _strM = string.Empty;

        int nIndex = 0;

        foreach (string Temp in _strValues)
        {
            #region Validation of empty data
            if (Temp == null || Temp.Length < 0 ||
                _strKeys[nIndex] == null || _strKeys[nIndex].Length < 0)
            {
                nIndex++;
                continue;
            }
            #endregion

            string szKey = _strKeys[nIndex++];
            switch (szKey)
            {
                case "T":
                    _strT = Temp;
                    break;
                case "M":
                    _strM = Temp;
                    break;
            }
        }

        cDescriptionManager.setValue(_strT, _strM);
	}
}
