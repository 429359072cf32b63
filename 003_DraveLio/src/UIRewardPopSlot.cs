/*
 * Plays the card-flip reveal for one reward. SetSlot resets the front and back tweens, creates the
 * open effect if needed, and fills the icon and amount. TweenStart then spins the front twice,
 * brightens and shrinks it, swaps to the back, raises the icon, flashes the back and shows the
 * reward button. Skip stops the coroutine and jumps every tween to its end pose. bAnimEnd marks a
 * finished reveal and silences later sounds.
 */
using UnityEngine;
using System.Collections;

public class UIRewardPopSlot : MonoBehaviour
{
	public UISprite 		m_sprRewardImg;
	public UILabel			m_lblRewardValue;
	public GameObject		m_gObjFront;		// 앞면
	public GameObject		m_gObjBack;			// 뒷면(?) - 원숭이탈이 표시되는곳
	public TweenRotation360		m_TweenRotationFront;		// 앞면 회전
	public TweenScale 		m_TweenScaleFront;			// 앞면 축소
	public TweenAlpha		m_TweenAlphaFrontBright;	// 앞면 투명도조절 - 밝게
	public TweenScale 		m_TweenScaleFrontBright;	// 앞면 밝게 - 크게
	public TweenPosition 	m_TweenPositionRewardIcon;	// 보상아이콘 올리기
	public TweenAlpha		m_TweenAlphaBackBright;		// 뒷면 투명도조절 - 밝기
	

	private UITweener[] m_FrontTweener;
	private UITweener[] m_BackTweener;
	private GameObject	m_gObjOpenEffect;
	private AudioSource	m_cAudioSource;

	public GameObject 	m_gObjRewardButton;
	
	private bool bAnimEnd = false;
	//-----------------------------------------------------
	private void Init()
	{
		// The tweener arrays are gathered once, including inactive children. Every tween is then
		// disabled and rewound, so a reused slot starts from its first frame.
		if (null == m_FrontTweener) 
		{
			m_FrontTweener = m_gObjFront.GetComponentsInChildren<UITweener>(true);
		}

		for (int n = 0; n < m_FrontTweener.Length; n++)
		{
			m_FrontTweener[n].enabled = false;
			m_FrontTweener[n].ResetToBeginning();
		}

		if (null == m_BackTweener) 
		{
			m_BackTweener = m_gObjBack.GetComponentsInChildren<UITweener>(true);
		}

		for (int n = 0; n < m_BackTweener.Length; n++)
		{
			m_BackTweener[n].enabled = false;
			m_BackTweener[n].ResetToBeginning();
		}

		//단번만 생성하도록
		if ( null == m_gObjOpenEffect )
		{
			// Parented to this slot, moved to the 2DUI_Effect layer and given sorting order 361.
			// Later Init calls only hide it.
			m_gObjOpenEffect = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, 
				gameObject, "effectopen", "EffectUI_GachaBoss_Open");
			m_gObjOpenEffect.transform.localScale = Vector3.one;
			Common.Util.setLayerRecursively(m_gObjOpenEffect, LayerMask.NameToLayer("2DUI_Effect"), true);
			Common.Util.setSortingOrder(m_gObjOpenEffect, 361);
		}

		m_gObjFront.SetActive(true);
		m_gObjBack.SetActive(false);
		m_gObjOpenEffect.SetActive(false);
		m_gObjRewardButton.SetActive(false);

		bAnimEnd = false;
		m_sprRewardImg.spriteName = string.Empty;
		m_lblRewardValue.text = string.Empty;
	}
	//-----------------------------------------------------
	public void SetSlot(COMMONTYPE.eREWARDTYPE _eType, int _nValue)
	{
		Init();

		gameObject.SetActive(true);

		Common.Util.SetRewardTypeAtlasImg(ref m_sprRewardImg, _eType);
		// Fits the reward icon to 64 by 64.
		Common.Util.SetAtlasRatio(ref m_sprRewardImg, 64, 64);
		m_lblRewardValue.text = string.Format("{0}", _nValue);
	}
	//-----------------------------------------------------
	public IEnumerator TweenStart(float _fDelay = 0.0f)
	{
		yield return new WaitForSeconds(_fDelay);

		// The spin sound plays 0.2 s later through Invoke, which StopAllCoroutines in Skip does
		// not cancel. The bAnimEnd check in PlayRotationSound silences it if Skip ran first.
		Invoke("PlayRotationSound", 0.2f);

		// Two full spins, each waiting the rotation tween's duration. For example, a 0.3 s tween
		// gives 0.6 s before brightening.
		for (int i = 0; i < 2; i++)
		{
			m_TweenRotationFront.ResetToBeginning();
			m_TweenRotationFront.PlayForward();
			yield return new WaitForSeconds(m_TweenRotationFront.duration);
		}

		yield return null;

		m_TweenAlphaFrontBright.PlayForward();
		m_TweenScaleFrontBright.PlayForward();
		m_TweenScaleFront.PlayForward();

		// Only the alpha tween's duration is awaited. The two scale tweens started with it may run
		// for other lengths.
		yield return new WaitForSeconds(m_TweenAlphaFrontBright.duration);

		m_gObjFront.SetActive(false);
		m_gObjBack.SetActive(true);

		m_TweenPositionRewardIcon.PlayForward();

		yield return new WaitForSeconds(m_TweenPositionRewardIcon.duration);

		m_gObjOpenEffect.SetActive(true);
		m_TweenAlphaBackBright.PlayForward();

		yield return new WaitForSeconds(m_TweenAlphaBackBright.duration);

		// 끝
		m_TweenAlphaBackBright.PlayReverse();

		PlayEndSound();
		EndAnimation();

		yield return 0;
	}
	//-----------------------------------------------------
	private void PlayRotationSound()
	{
		if (bAnimEnd) return;
		m_cAudioSource = sAudioManager.getInstance().EffectSoundPlay("SFX_UI_Advance_1");
	}
	//-----------------------------------------------------
	private void PlayEndSound()
	{
		if (bAnimEnd) return;
		m_cAudioSource = sAudioManager.getInstance().EffectSoundPlay("SFX_UI_Advance_2");
	}
	//-----------------------------------------------------
	void OnDisable()
	{
		// Disabling or destroying the slot stops whichever sound it started last.
		sAudioManager.getInstance().Stop(m_cAudioSource);
	}
	//-----------------------------------------------------
	public void Skip()
	{
		// Does nothing once the reveal has finished. Otherwise it stops the reveal coroutine and
		// snaps to the end state.
		if (true == bAnimEnd) return;

		StopAllCoroutines();

		PlayEndSound();
		EndTweenAnimation();
		EndAnimation();
	}
	//-----------------------------------------------------
	private void EndTweenAnimation()
	{
		m_gObjFront.SetActive(false);
		m_gObjBack.SetActive(true);
		m_gObjOpenEffect.SetActive(true);

		// Each tween is set to its end value by hand and disabled, so it cannot move the object
		// afterwards.
		m_TweenRotationFront.gameObject.transform.rotation = Quaternion.Euler(m_TweenRotationFront.to);
		m_TweenRotationFront.enabled = false;

		m_TweenScaleFront.gameObject.transform.localScale = m_TweenScaleFront.to;
		m_TweenScaleFront.enabled = false;

		UISprite frontBright = m_TweenAlphaFrontBright.gameObject.GetComponent<UISprite>();
		frontBright.alpha = m_TweenAlphaFrontBright.to;
		m_TweenAlphaFrontBright.enabled = false;

		m_TweenScaleFrontBright.gameObject.transform.localScale = m_TweenScaleFrontBright.to;
		m_TweenScaleFrontBright.enabled = false;

		m_TweenPositionRewardIcon.transform.localPosition = m_TweenPositionRewardIcon.to;
		// SetStartToCurrentValue makes the position tween's start equal its end, so replaying it
		// leaves the icon in place.
		m_TweenPositionRewardIcon.SetStartToCurrentValue();
		m_TweenPositionRewardIcon.enabled = false;

		UISprite backBright = m_TweenAlphaBackBright.gameObject.GetComponent<UISprite>();
		// The back flash goes back to its start alpha, as the final PlayReverse in TweenStart
		// does, and its object is also hidden.
		backBright.alpha = m_TweenAlphaBackBright.from;
		backBright.gameObject.SetActive(false);
		m_TweenAlphaBackBright.enabled = false;
	}
	//-----------------------------------------------------
	private void EndAnimation()
	{
		// Blocks later sounds and makes Skip do nothing.
		bAnimEnd = true;
		m_gObjRewardButton.SetActive(true);

	}
}
