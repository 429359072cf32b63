// Stand-in for the NGUI toolkit: UISpriteAnimation steps its sprite through the atlas sprites whose names start with a prefix.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;

	UISprite mSprite;
	List<string> mNames = new List<string>();
	float mDelta = 0f;
	int mIndex = 0;
	bool mActive = true;

	void Start() { RebuildSpriteList(); }

	void Update()
	{
		if (!mActive || mNames.Count < 2 || framesPerSecond <= 0) return;
		mDelta += RealTime.deltaTime;
		float rate = 1f / framesPerSecond;
		// Catches up several frames after a slow update; NGUI steps at most one frame per update.
		while (mDelta >= rate)
		{
			mDelta -= rate;
			if (++mIndex >= mNames.Count)
			{
				if (!loop)
				{
					mIndex = mNames.Count - 1;
					mActive = false;
					break;
				}
				mIndex = 0;
			}
		}
		if (mSprite != null) mSprite.spriteName = mNames[mIndex];
	}

	void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mNames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;
		foreach (UISpriteData sp in mSprite.atlas.spriteList)
			if (string.IsNullOrEmpty(namePrefix) || sp.name.StartsWith(namePrefix)) mNames.Add(sp.name);
		mNames.Sort(string.CompareOrdinal);
	}

	/// <summary>Back to the first frame, playing.</summary>
	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		if (mNames.Count == 0) RebuildSpriteList();
		if (mSprite != null && mNames.Count > 0) mSprite.spriteName = mNames[0];
	}
}
