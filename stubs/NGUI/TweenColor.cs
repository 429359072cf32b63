// Stand-in for the NGUI toolkit: TweenColor shifts the colour of the widget on its object from 'from' to 'to'.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;

	public Color value
	{
		get
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			return mWidget != null ? mWidget.color : Color.white;
		}
		set
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			if (mWidget != null) mWidget.color = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }

	public override void SetStartToCurrentValue() { from = value; }
}
