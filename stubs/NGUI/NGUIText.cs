// Stand-in for the NGUI toolkit: NGUIText, the text helpers (colour codes, symbol stripping, printed size).
using System.Text;
using UnityEngine;

public static class NGUIText
{
	/// <summary>The colour as the six hex digits NGUI puts between brackets in a label's text, e.g. "FF0000".</summary>
	public static string EncodeColor(Color c)
	{
		int r = Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f);
		int g = Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f);
		int b = Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f);
		return r.ToString("X2") + g.ToString("X2") + b.ToString("X2");
	}

	/// <summary>The text without its markup: [RRGGBB], [RRGGBBAA], [-], [b], [/b], [i], [/i], [u], [/u], [s], [/s], [sub], [/sub], [sup], [/sup], [url=..], [/url].</summary>
	public static string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text)) return text ?? "";
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; )
		{
			int len = text[i] == '[' ? SymbolLength(text, i) : 0;
			if (len > 0) { i += len; continue; }
			sb.Append(text[i]);
			++i;
		}
		return sb.ToString();
	}

	static int SymbolLength(string text, int i)
	{
		int end = text.IndexOf(']', i);
		if (end < 0) return 0;
		string tag = text.Substring(i + 1, end - i - 1);
		switch (tag)
		{
			case "-": case "b": case "/b": case "i": case "/i": case "u": case "/u": case "s": case "/s":
			case "sub": case "/sub": case "sup": case "/sup": case "/url": case "c": case "/c":
				return end - i + 1;
		}
		if (tag.StartsWith("url=")) return end - i + 1;
		if (tag.Length == 6 || tag.Length == 8)
		{
			foreach (char ch in tag)
				if (!System.Uri.IsHexDigit(ch)) return 0;
			return end - i + 1;
		}
		return 0;
	}

	/// <summary>Size the text takes when printed at the given font size: half the size per narrow character, the full size per wide one, one line per '\n'.</summary>
	public static Vector2 CalculatePrintedSize(string text, int fontSize, int spacingY, int maxLines)
	{
		string plain = StripSymbols(text);
		if (plain.Length == 0) return Vector2.zero;
		string[] lines = plain.Split('\n');
		int count = (maxLines > 0 && lines.Length > maxLines) ? maxLines : lines.Length;
		float widest = 0f;
		for (int l = 0; l < count; ++l)
		{
			float w = 0f;
			foreach (char ch in lines[l]) w += ch < 0x1100 ? fontSize * 0.5f : fontSize;
			if (w > widest) widest = w;
		}
		return new Vector2(Mathf.Ceil(widest), count * fontSize + (count - 1) * spacingY);
	}
}
