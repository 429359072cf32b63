using UnityEngine;
using UnityEngine.UI;

using Fader = System.Single;

using System;
using UnityEngine.Events;


/// <summary>
/// Pairs a to-do type with one string value for its handler.
/// </summary>
public class HandlerInfo
{
	public eTODO_TYPE	m_eTODO;
	public string		m_strValue;
}
