/*
 * Maps a time value between 0 and 1 to a point between a start and an end value. Run picks a curve
 * by EaseType and falls back to linear for any type it does not list. Each curve is a stateless
 * function of its three arguments. It scales a shape that runs from 0 to 1 by c = end - start and
 * then adds start. The curves need no shared state and can be called in any order.
 */
using System;

/// <summary>
/// Easing functions from start to end for a time value between 0 and 1.
/// </summary>
public static class Ease
{
	/// <summary>
	/// The value of the easing type (the types without their own function move linearly).
	/// </summary>
	public static float Run(EaseType _eType, float _fStart, float _fEnd, float _fValue)
	{
		// Every listed case returns at once, so only unlisted types reach the linear fallback.
		switch (_eType)
		{
			case EaseType.easeOutCubic:		return easeOutCubic(_fStart, _fEnd, _fValue);
			case EaseType.easeOutQuart:		return easeOutQuart(_fStart, _fEnd, _fValue);
			case EaseType.easeOutBounce:	return easeOutBounce(_fStart, _fEnd, _fValue);
			case EaseType.easeInBack:		return easeInBack(_fStart, _fEnd, _fValue);
			case EaseType.easeInOutBack:	return easeInOutBack(_fStart, _fEnd, _fValue);
			case EaseType.easeOutElastic:	return easeOutElastic(_fStart, _fEnd, _fValue);
			case EaseType.easeInOutElastic:	return easeInOutElastic(_fStart, _fEnd, _fValue);
		}
		return linear(_fStart, _fEnd, _fValue);
	}

	public static float linear(float _fStart, float _fEnd, float _fValue)
	{
		// Example: start 10, end 20 and value 0.25 give 10 + 10 * 0.25 = 12.5.
		return _fStart + (_fEnd - _fStart) * _fValue;
	}

	public static float easeOutCubic(float _fStart, float _fEnd, float _fValue)
	{
		// Here t runs from -1 to 0, so t³ + 1 goes from 0 to 1. Example: value 0.5 gives t = -0.5,
		// t³ = -0.125, and the result is start + 0.875c.
		float t = _fValue - 1f;
		return (_fEnd - _fStart) * (t * t * t + 1f) + _fStart;
	}

	public static float easeOutQuart(float _fStart, float _fEnd, float _fValue)
	{
		float t = _fValue - 1f;
		// At value 0, t⁴ - 1 = 0, and at value 1 it is -1, which the negation turns into 1.
		// Example: value 0.5 gives t⁴ = 0.0625, so the result is start + 0.9375c.
		return -(_fEnd - _fStart) * (t * t * t * t - 1f) + _fStart;
	}

	public static float easeOutBounce(float _fStart, float _fEnd, float _fValue)
	{
		float c = _fEnd - _fStart;
		float t = _fValue;
		// There are four parabolas split at 1/2.75, 2/2.75 and 2.5/2.75. The factor 7.5625 equals
		// 2.75², so the first arc reaches exactly c at t = 1/2.75.
		if (t < 1f / 2.75f)
			return c * (7.5625f * t * t) + _fStart;
		if (t < 2f / 2.75f)
		{
			// Each later arc recentres t on its segment and adds a rising floor (0.75, then
			// 0.9375, then 0.984375), so the bounces shrink.
			t -= 1.5f / 2.75f;
			return c * (7.5625f * t * t + 0.75f) + _fStart;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return c * (7.5625f * t * t + 0.9375f) + _fStart;
		}
		t -= 2.625f / 2.75f;
		// At t = 1 the shift leaves 0.125/2.75, and 7.5625 times its square is 0.015625. Adding
		// 0.984375 gives exactly 1, so the curve ends on end.
		return c * (7.5625f * t * t + 0.984375f) + _fStart;
	}

	/// <summary>
	/// This is the overshoot factor s of the back curves, and a larger value dips further past the
	/// range.
	/// </summary>
	private const float BACK_OVERSHOOT = 1.70158f;

	public static float easeInBack(float _fStart, float _fEnd, float _fValue)
	{
		float s = BACK_OVERSHOOT;
		// The cubic v²((s + 1)v - s) is negative while v < s/(s + 1) ≈ 0.63. The value therefore
		// first moves below start and then rises to end at v = 1.
		return (_fEnd - _fStart) * _fValue * _fValue * ((s + 1f) * _fValue - s) + _fStart;
	}

	public static float easeInOutBack(float _fStart, float _fEnd, float _fValue)
	{
		float c = _fEnd - _fStart;
		// The overshoot is widened by 1.525 for the two-sided curve. Time is doubled so that each
		// half covers one 0-to-1 stretch.
		float s = BACK_OVERSHOOT * 1.525f;
		float t = _fValue * 2f;
		if (t < 1f)
			return c * 0.5f * (t * t * ((s + 1f) * t - s)) + _fStart;
		// The second half runs t from -1 to 0. At v = 0.5 both branches give 0.5c, and at v = 1
		// the result is exactly c, so the halves meet without a jump.
		t -= 2f;
		return c * 0.5f * (t * t * ((s + 1f) * t + s) + 2f) + _fStart;
	}

	public static float easeOutElastic(float _fStart, float _fEnd, float _fValue)
	{
		float c = _fEnd - _fStart;
		// The endpoints are returned directly so the curve lands exactly on start and end.
		if (_fValue <= 0f) return _fStart;
		if (_fValue >= 1f) return _fEnd;
		float p = 0.3f;
		float s = p / 4f;
		// With s = p/4 the sine starts at sin(-π/2) = -1, which makes the value start at 0. The
		// 2^(-10v) factor damps the swing, for example to 1/32 at v = 0.5.
		return c * (float)Math.Pow(2, -10 * _fValue) * (float)Math.Sin((_fValue - s) * (2 * Math.PI) / p) + c + _fStart;
	}

	public static float easeInOutElastic(float _fStart, float _fEnd, float _fValue)
	{
		float c = _fEnd - _fStart;
		if (_fValue <= 0f) return _fStart;
		if (_fValue >= 1f) return _fEnd;
		// The period is widened to 0.45 for the two-sided curve, and t = 2v - 1 runs from -1 to 1.
		float p = 0.3f * 1.5f;
		float s = p / 4f;
		float t = _fValue * 2f - 1f;
		if (t < 0f)
			return -0.5f * c * (float)Math.Pow(2, 10 * t) * (float)Math.Sin((t - s) * (2 * Math.PI) / p) + _fStart;
		// At t = 0 the sine is -1, so this gives c - 0.5c = 0.5c, which meets the first half at
		// the midpoint.
		return c * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - s) * (2 * Math.PI) / p) * 0.5f + c + _fStart;
	}
}
