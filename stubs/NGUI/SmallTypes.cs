// Stand-in for the NGUI toolkit: types the game only holds in fields (fonts, root, debug, effects); they carry no behaviour the game calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Stand-in for NGUI's UIRoot, the top of a UI hierarchy.</summary>
public class UIRoot : MonoBehaviour
{
}

/// <summary>Stand-in for NGUI's NGUIDebug.</summary>
public class NGUIDebug : MonoBehaviour
{
}

/// <summary>Stand-in for NGUI's bitmap font data.</summary>
[System.Serializable]
public class BMFont
{
}

/// <summary>Stand-in for NGUI's bitmap font symbol (an emoticon printed for a sequence of characters).</summary>
[System.Serializable]
public class BMSymbol
{
}

/// <summary>Stand-in for NGUI's UICenterOnChild.</summary>
public class UICenterOnChild : MonoBehaviour
{
}

/// <summary>Stand-in for NGUI's UIEventTrigger.</summary>
public class UIEventTrigger : MonoBehaviour
{
}

/// <summary>Stand-in for NGUI's TypewriterEffect.</summary>
public class TypewriterEffect : MonoBehaviour
{
}

/// <summary>Stand-in for NGUI's SpringPanel, which springs a panel to a position; here only its enabled state is used.</summary>
public class SpringPanel : MonoBehaviour
{
}

/// <summary>Stand-in for NGUI's BetterList: a list.</summary>
public class BetterList<T> : List<T>
{
}
