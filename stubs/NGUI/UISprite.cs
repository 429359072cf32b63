// Stand-in for the NGUI toolkit: UISprite holds its atlas, sprite name and fill amount; nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

	/// <summary>The sprite's border: x left, y bottom, z right, w top.</summary>
	public Vector4 border
	{
		get
		{
			UISpriteData sp = GetAtlasSprite();
			return sp == null ? Vector4.zero : new Vector4(sp.borderLeft, sp.borderBottom, sp.borderRight, sp.borderTop);
		}
	}

	public override Material material
	{
		get { return mAtlas != null ? mAtlas.spriteMaterial : mMat; }
		set { mMat = value; }
	}

	public UISpriteData GetAtlasSprite()
	{
		return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
	}

	/// <summary>Takes the size of the sprite in its atlas.</summary>
	public override void MakePixelPerfect()
	{
		UISpriteData sp = GetAtlasSprite();
		if (sp == null) return;
		width = sp.width + sp.paddingLeft + sp.paddingRight;
		height = sp.height + sp.paddingTop + sp.paddingBottom;
	}
}
