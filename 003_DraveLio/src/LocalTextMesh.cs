/*
 * On wake, fills the attached TextMesh with the description looked up by this object's name minus
 * "_description". While enabled, it plays the voice clip keyed by STR_TABLE_KEY and stops that
 * clip on disable.
 */
using UnityEngine;

using System;
using Common;
using Util = Common.Util;

[RequireComponent(typeof(TextMesh))]
public class LocalTextMesh : MonoBehaviour 
{
	AudioSource m_cAudioSourceVoice;
	public string	STR_TABLE_KEY = string.Empty;

	void Awake()
	{
		var tempFont = Util.ConvertLocalFont(this.gameObject);
		
		TextMesh txtMesh = this.gameObject.GetComponent<TextMesh>();
		if( txtMesh != null)
		{
			string strName = this.gameObject.name.Replace("_description", string.Empty);

			txtMesh.text = StringsManager.getInstance().getDescriptions(strName);
		}
	}

	void OnEnable()
	{
		m_cAudioSourceVoice = sAudioManager.getInstance().VoiceSoundPlay(STR_TABLE_KEY, false);
	}

	void OnDisable()
	{
		sAudioManager.getInstance().Stop(m_cAudioSourceVoice);
	}
}
