/*
 * Holds a texture resource's path and name behind getters and setters. Being a struct, it is
 * copied on assignment, so a setter changes only the copy it is called on.
 */
using UnityEngine;


public struct TextureResInfo
{
	private string m_strPath;
	private string m_strTexName;
	

	public TextureResInfo(string _strPath, string _strTexName)
	{
		m_strPath = _strPath;
		m_strTexName = _strTexName;
	}
	

	/// <summary>
	/// Resets both fields to empty strings, whereas a default-constructed value holds nulls.
	/// </summary>
	public void init()
	{
		m_strPath = string.Empty;
		m_strTexName = string.Empty;
	}
	

	public void setPath(string _strPath)
	{
		m_strPath = _strPath;
	}
	

	public void setTextureName(string _strTexName)
	{
		m_strTexName = _strTexName;
	}
	

	public string getPath()
	{
		return m_strPath;
	}
	

	public string getTextureName()
	{
		return m_strTexName;
	}
}
