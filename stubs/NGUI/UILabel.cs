// Stand-in for the NGUI toolkit: UILabel holds its text, font and effect settings; its printed size follows the text. Nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
		Outline8,
	}

	public enum Overflow
	{
		ShrinkContent,
		ClampContent,
		ResizeFreely,
		ResizeHeight,
	}

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] int mSpacingY = 0;
	[SerializeField] int mMaxLineCount = 0;
	[SerializeField] FontStyle mFontStyle = FontStyle.Normal;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] UIFont mFont;
	[SerializeField] Font mTrueTypeFont;

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
			{
				Vector2 size = printedSize;
				if (mOverflow == Overflow.ResizeFreely) mWidth = Mathf.Max(2, Mathf.RoundToInt(size.x));
				mHeight = Mathf.Max(2, Mathf.RoundToInt(size.y));
			}
		}
	}

	/// <summary>
	/// This stub estimates the size from character counts and the font size, whichever font is set;
	/// NGUI measures the glyphs of the label's font.
	/// </summary>
	public Vector2 printedSize { get { return NGUIText.CalculatePrintedSize(mText, mFontSize, mSpacingY, mMaxLineCount); } }

	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }

	public FontStyle fontStyle { get { return mFontStyle; } set { mFontStyle = value; } }

	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }

	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }

	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; } }

	public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = value; } }

	public UIFont bitmapFont { get { return mFont; } set { mFont = value; if (value != null) mTrueTypeFont = null; } }

	public Font trueTypeFont { get { return mTrueTypeFont; } set { mTrueTypeFont = value; if (value != null) mFont = null; } }
}
