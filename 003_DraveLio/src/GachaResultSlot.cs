/*
 * Fills one gacha result card from an item UID and flies it out from its parent's center with a
 * staggered tween. SetData resets the card through Init, looks the item up, then sets its icon,
 * grade frame and name. SetTween then picks the card's target point and start delay from the
 * digits in its GameObject name. A card whose UID matches no item stays blank and is not tweened.
 */
using UnityEngine;

public class GachaResultSlot : MonoBehaviour
{
	public UISprite m_sprBack;

	public UISprite m_sprProduct;

	public UISprite m_sprGrade;

	public UILabel m_lblName;

	private Transform m_cachedTransform;

	private GameObject m_cachedGameObject;

	/// <summary>
	/// Local targets indexed by slot number minus one: ten points placed around the origin and the
	/// eleventh at the origin itself, so card names must carry a number from 1 to 11.
	/// </summary>
	private readonly Vector3[] m_pos = new Vector3[11]
	{
		new Vector3(0f, 240f, 0f),
		new Vector3(215f, 180f, 0f),
		new Vector3(430f, 140f, 0f),
		new Vector3(430f, -140f, 0f),
		new Vector3(215f, -180f, 0f),
		new Vector3(0f, -240f, 0f),
		new Vector3(-215f, -180f, 0f),
		new Vector3(-430f, -140f, 0f),
		new Vector3(-430f, 140f, 0f),
		new Vector3(-215f, 180f, 0f),
		new Vector3(0f, 0f, 0f)
	};

	/// <summary>
	/// Caches the transform and GameObject on first use and clears the visuals, so a reused card
	/// shows nothing left over from its previous item.
	/// </summary>
	private void Init()
	{
		if (m_cachedTransform == null)
		{
			m_cachedTransform = base.transform;
		}
		if (m_cachedGameObject == null)
		{
			m_cachedGameObject = base.gameObject;
		}
		m_sprProduct.spriteName = string.Empty;
		m_sprGrade.spriteName = string.Empty;
		m_lblName.text = string.Empty;
		m_sprBack.enabled = true;
	}

	public void SetData(int _nUID)
	{
		Init();
		ItemBase item = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_nUID);
		if (item == null)
		{
			return;
		}
		Common.Util.SetAtlasImg(ref m_sprProduct, item.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), item.getResPath(ObjectStats.IDX_RES_ICON), allowUpDown: false);
		m_sprGrade.spriteName = UI_Manager.Instance.GetGradeBoxSpriteName(item.m_eGrade);
		m_lblName.text = item.m_strName;
		SetTween();
	}

	private void SetTween()
	{
		// Starting from the center at zero scale lets the position, 720-degree spin and scale
		// tweens grow the card outward to its place.
		m_cachedTransform.localPosition = Vector3.zero;
		m_cachedTransform.localRotation = Quaternion.identity;
		m_cachedTransform.localScale = Vector3.zero;
		// Letters and underscores are stripped and the rest is parsed, so a card named "Slot_3"
		// gives 3.
		int nSlotNumber = int.Parse(Common.Util.getRegexReplace("[A-Za-z_]", m_cachedGameObject.name, string.Empty));
		// Staggers the start by slot: slot 3 waits 3/7, about 0.43 s, and lands at (430, 140);
		// slot 7 waits a full second.
		float fDelay = (float)nSlotNumber / 7f;
		TweenPosition tweenPosition = TweenPosition.Begin(m_cachedGameObject, 0.5f, m_pos[nSlotNumber - 1]);
		tweenPosition.delay = fDelay;
		TweenRotation360 tweenRotation = TweenRotation360.Begin(m_cachedGameObject, 0.7f, new Vector3(0f, 720f, 0f));
		tweenRotation.delay = fDelay;
		TweenScale tweenScale = TweenScale.Begin(m_cachedGameObject, 0.5f, new Vector3(1f, 1f, 1f));
		tweenScale.delay = fDelay;
	}

	/// <summary>
	/// NGUI sends OnClick when the card is clicked; the back stays off until the next SetData runs
	/// Init.
	/// </summary>
	private void OnClick()
	{
		m_sprBack.enabled = false;
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_sprBack);
		Common.Util.Del(ref m_sprProduct);
		Common.Util.Del(ref m_sprGrade);
		Common.Util.Del(ref m_lblName);
		Common.Util.Del(ref m_cachedTransform);
		Common.Util.Del(ref m_cachedGameObject);
	}
}
