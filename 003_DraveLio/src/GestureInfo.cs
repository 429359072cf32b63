/*
 * GestureType names eight swipe directions. GesturePatternInfo pairs an int-keyed GestureType
 * dictionary with a pattern number, and a default instance holds a null dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public enum GestureType
{
	NONE = 0,
	LEFT_TO_RIGHT,
	DOWN_TO_UP,
	RIGHT_TO_LEFT,
	UP_TO_DOWN,
	DIAGONAL_RIGHT_DOWN,
	DIAGONAL_RIGHT_UP,
	DIAGONAL_LEFT_DOWN,
	DIAGONAL_LEFT_UP
}

public struct GesturePatternInfo
{
	public  Dictionary<int,GestureType> m_dicGestureList;
	public  int m_nPatternType;
}
