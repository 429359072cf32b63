/*
 * Keeps an ordered list of symbol icons, each pairing a string UID with a name, and finds them by
 * UID or by list position. AddSymbol logs and ignores a UID that is already present, so UIDs stay
 * unique. Lookups scan the list in order and return null on a miss. Clear empties the list and
 * then sets it to null, so the instance must not be used again afterwards.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class SymbolIconBase
{
	private string				m_strIconUID;
	private string				m_strIconName;
	
	public SymbolIconBase(string _strUID, string _strIconName)
	{
		m_strIconUID = _strUID;
		m_strIconName = _strIconName;
	}

	public string UID
	{
		get { return m_strIconUID; }
	}

	public string NAME
	{
		get { return m_strIconName; }
	}
}

public class ChatSymbolManager
{
	public List<SymbolIconBase> m_lSymbols;

	public static readonly int	SYMBOL_WIDTH = 30;

	public ChatSymbolManager()
	{
		if(null == m_lSymbols)
		{
			m_lSymbols = new List<SymbolIconBase>();
		}
	}

	public void AddSymbol(string _strID, string _strName)
	{
		foreach(SymbolIconBase Unit in m_lSymbols)
		{
			// string.Equals compares ordinally and case-sensitively, so "A1" and "a1" count as
			// different symbols.
			if(true == Unit.UID.Equals(_strID))
			{
				Debug.Log("Already Symbol ID:" + _strID + " Name:");
				return;
			}
		}

		SymbolIconBase newSymbol = new SymbolIconBase(_strID, _strName);
		m_lSymbols.Add(newSymbol);
	}

	public SymbolIconBase GetSymbolWithID(string _strID)
	{
		foreach(SymbolIconBase Unit in m_lSymbols)
		{
			if(true == Unit.UID.Equals(_strID))
			{
				return Unit;
			}
		}

		Debug.Log("Cannot Symbol ID:" + _strID);

		return null;
	}

	public SymbolIconBase GetSymbolWithIndex(int _nIndex)
	{
		// Only the upper bound is checked: with three symbols, index 3 returns null.
		if(m_lSymbols.Count > _nIndex)
		{
			return m_lSymbols[_nIndex];
		}

		return null;
	}

	public int GetCount()
	{
		return m_lSymbols.Count;
	}

	public void Clear()
	{
		m_lSymbols.Clear();
		m_lSymbols = null;
		GC.Collect();
	}
}
