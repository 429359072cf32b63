/*
 * Keeps seven string-keyed lookup tables in one ArrayList, each reached by its IDX constant; the
 * atlas table (index 2) maps keys to TextureResInfo, while every other table maps keys to path
 * strings. The constructor runs init to build the empty tables, the setValue overloads fill them,
 * and the getValue family reads them back. Every accessor checks the list, the index and the key
 * first, and returns false or null instead of throwing when any of them is missing. Because the
 * atlas table has a different value type, each accessor handles index 2 on its own branch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class ResourceManager : MultiTypeBaseListManager<ResourceManager> {
	/// <summary>
	/// The count of tables init creates and the upper bound every index check uses, so it must
	/// match the number of Insert calls in init.
	/// </summary>
	public static int NUMBER_OF_DATA = 7; //캐릭터, 이펙트, 아틀라스 pkg, sounds, 건물, 텍스처 패킹사진, 일반텍스처(탄환, 날개, 텍스트사진, 기타등등)
	public static int IDX_CHARACTER = 0;
	public static int IDX_EFFECT = 1;
    public static int IDX_ATLAS = 2;
	public static int IDX_SOUNDS = 3;
	public static int IDX_BUILDING = 4;
	public static int IDX_TEXTURE = 5;
    public static int IDX_ETC = 6;

    /// <summary>
    /// The sound table: NUM is its index (IDX_SOUNDS).
    /// </summary>
    public enum eSND_INFO {
        NUM = 3,
    }

    /// <summary>Table aliases used by callers that name the table by what it holds.</summary>
    public static readonly int BASE = 0;                    // IDX_CHARACTER
    public static readonly int TYPE_CHARACTER_GRAPHIC = 0;  // IDX_CHARACTER
    public static readonly int TYPE_ATLAS = 2;              // IDX_ATLAS
    public static readonly int TYPE_BACKGROUND = 5;         // IDX_TEXTURE
    public static readonly int TYPE_TEXTURE_ETC = 6;        // IDX_ETC

    /// <summary>Column-style index: ResourcePath is the effect table (IDX_EFFECT).</summary>
    public enum Column {
        ResourcePath = 1,
    }

    /// <summary>
    /// Keys whose resource path is read by name from the sounds table (IDX_SOUNDS), see
    /// getValue(RESOURCE_TYPE).
    /// </summary>
    public enum RESOURCE_TYPE {
        WORLDBOSS_BOSS_ROAR,
    }

    /// <summary>Fixed keys of the avatar table. Each key is its own name.</summary>
    public static class VALUE_STRING {
        public const string AVATAR_RES_DEFAULT_KNIGHT_PIERCING = "AVATAR_RES_DEFAULT_KNIGHT_PIERCING";
        public const string AVATAR_RES_DEFAULT_PRIEST_PIERCING = "AVATAR_RES_DEFAULT_PRIEST_PIERCING";
        public const string AVATAR_RES_DEFAULT_ROGUE_PIERCING = "AVATAR_RES_DEFAULT_ROGUE_PIERCING";
        public const string AVATAR_RES_DEFAULT_WIZARD_PIERCING = "AVATAR_RES_DEFAULT_WIZARD_PIERCING";
        public const string AVATAR_RES_DEFAULT_ARCHER_PIERCING = "AVATAR_RES_DEFAULT_ARCHER_PIERCING";
    }

    /// <summary>The effect-table value whose key is the eEFFECT name of the number.</summary>
    public string getValue(int _nEffect) {
        // A number with no named eEFFECT member turns into its digits (for example 42 becomes
        // "42"), which is then looked up as an ordinary key; a missing entry comes back as an
        // empty string, never null.
        return getValue(IDX_EFFECT, ((eEFFECT)_nEffect).ToString()) ?? string.Empty;
    }

    /// <summary>The sounds-table value whose key is the name of _eType.</summary>
    public string getValue(RESOURCE_TYPE _eType) {
        // The ?? turns the null that getValue returns for a missing key into an empty string for
        // callers.
        return getValue(IDX_SOUNDS, _eType.ToString()) ?? string.Empty;
    }

    public ResourceManager() {
        // Building the tables here means lookups work right after construction, with no separate
        // init call.
        if (false == init()) {
            Debug.LogError("AssetManager init Failed...!");
        }
    }

    public override bool init() {
        // The argument only sets the capacity, so the list starts empty; each Insert appends
        // because the indices run 0 to 6 in order, and inserting out of order would throw
        // ArgumentOutOfRangeException.
        this.m_pData = new ArrayList(ResourceManager.NUMBER_OF_DATA);
        this.m_pData.Insert(ResourceManager.IDX_CHARACTER, new Dictionary<string, string>());
        this.m_pData.Insert(ResourceManager.IDX_EFFECT, new Dictionary<string, string>());
        // This is the only table whose values are TextureResInfo, which is why the other accessors
        // treat index 2 separately.
        this.m_pData.Insert(ResourceManager.IDX_ATLAS, new Dictionary<string, TextureResInfo>());
        this.m_pData.Insert(ResourceManager.IDX_SOUNDS, new Dictionary<string, string>());
        this.m_pData.Insert(ResourceManager.IDX_BUILDING, new Dictionary<string, string>());
        this.m_pData.Insert(ResourceManager.IDX_TEXTURE, new Dictionary<string, string>());
        this.m_pData.Insert(ResourceManager.IDX_ETC, new Dictionary<string, string>());


        return true;
    }

    public bool ContainsKey(int _nIdx, string _strKey) {
        if (null == this.m_pData) return false;
        if (_nIdx >= ResourceManager.NUMBER_OF_DATA || _nIdx < 0) return false;
        if (null == this.m_pData[_nIdx]) return false;

        // Every index except 2 is cast to a string dictionary; the atlas index needs its own cast.
        switch (_nIdx) {
            case 0:
            case 1:
            
            case 3:
            case 4:
            case 5:
            case 6:
                return (this.m_pData[_nIdx] as Dictionary<string, string>).ContainsKey(_strKey);
            case 2:
                return (this.m_pData[_nIdx] as Dictionary<string, TextureResInfo>).ContainsKey(_strKey);
        }

        return false;
    }

    public bool ContainsValue(int _nIdx, object _objValue) {
        if (null == this.m_pData) return false;
        if (_nIdx >= ResourceManager.NUMBER_OF_DATA || _nIdx < 0) return false;
        if (null == this.m_pData[_nIdx]) return false;

        switch (_nIdx) {
            case 0:
            case 1:
            
            case 3:
            case 4:
            case 5:
            case 6:
                // The value is cast directly, so a non-string value for these tables throws
                // InvalidCastException rather than returning false; the search scans every value.
                return (this.m_pData[_nIdx] as Dictionary<string, string>).ContainsValue((string)_objValue);
            case 2:
                return (this.m_pData[_nIdx] as Dictionary<string, TextureResInfo>).ContainsValue((TextureResInfo)_objValue);
        }

        return false;
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException on a duplicate key and ArgumentNullException on a
    /// null key, so each key can be set only once per table.
    /// </summary>
    public void setValue(int _nTypeIdx, string _strKey, string _strPath) {
        if (null == this.m_pData) return;
    	if (_nTypeIdx >= ResourceManager.NUMBER_OF_DATA || _nTypeIdx < 0) return;
    	if (null == this.m_pData[_nTypeIdx]) return;
        // Atlas entries are skipped silently here; they go through the TextureResInfo overload
        // instead.
        if (_nTypeIdx == ResourceManager.IDX_ATLAS) return;
    	
        (this.m_pData[_nTypeIdx] as Dictionary<string, string>).Add(_strKey, _strPath);
    }

    /// <summary>
    /// The index is fixed, so no range check is needed; duplicate keys throw just as in the string
    /// overload.
    /// </summary>
    public void setValue(string _strKey, TextureResInfo _resInfo) {
        if (null == this.m_pData) return;
        if (null == this.m_pData[ResourceManager.IDX_ATLAS]) return;
        
        (this.m_pData[ResourceManager.IDX_ATLAS] as Dictionary<string, TextureResInfo>).Add(_strKey, _resInfo);
    }

    /// <summary>
    /// The value whose key is the hidden string of the number (StringTable).
    /// </summary>
    public string getValue(int _nIndex, int _nHiddenKey) {
        return getValue(_nIndex, StringTable.Get(_nHiddenKey));
    }

    /// <summary>
    /// Returns null for an empty key, a bad index, the atlas index or a key that is absent, so
    /// callers must check for null.
    /// </summary>
    public string getValue(int _nIndex, string _strKey) {
        if (string.IsNullOrEmpty(_strKey)) return null;
        if (null == this.m_pData) return null;
        if (_nIndex >= ResourceManager.NUMBER_OF_DATA || _nIndex < 0) return null;
        if (null == this.m_pData[_nIndex]) return null;
        // The atlas table would cast to null as a string dictionary, so it is rejected before the
        // cast.
        if (_nIndex == ResourceManager.IDX_ATLAS) return null;
        if (false == (this.m_pData[_nIndex] as Dictionary<string, string>).ContainsKey(_strKey)) return null;

        return (this.m_pData[_nIndex] as Dictionary<string, string>)[_strKey];
    }

    public string getValueAtlasPath(string _strKey) {
        if (null == this.m_pData) return null;
        if (null == this.m_pData[ResourceManager.IDX_ATLAS]) return null;
        if (false == (this.m_pData[ResourceManager.IDX_ATLAS] as Dictionary<string, TextureResInfo>).ContainsKey(_strKey)) return null;

        // getValueSpriteName reads the same entry's getTextureName, so one key gives both the
        // atlas path and the sprite name.
        return (this.m_pData[ResourceManager.IDX_ATLAS] as Dictionary<string, TextureResInfo>)[_strKey].getPath();
    }

    public string getValueSpriteName(string _strKey) {
        if (null == this.m_pData) return null;
        if (null == this.m_pData[ResourceManager.IDX_ATLAS]) return null;
        if (false == (this.m_pData[ResourceManager.IDX_ATLAS] as Dictionary<string, TextureResInfo>).ContainsKey(_strKey)) return null;

        return (this.m_pData[ResourceManager.IDX_ATLAS] as Dictionary<string, TextureResInfo>)[_strKey].getTextureName();
    }
    
    /// <summary>
    /// Reads the texture table like getValue(IDX_TEXTURE, key), but with no empty-key guard, so a
    /// null key makes ContainsKey throw ArgumentNullException instead of returning null.
    /// </summary>
    public string getValueTexturePath(string _strKey) {        
        if (null == this.m_pData) return null;
        if (null == this.m_pData[ResourceManager.IDX_TEXTURE]) return null;
        if (false == (this.m_pData[ResourceManager.IDX_TEXTURE] as Dictionary<string, string>).ContainsKey(_strKey)) return null;

        return (this.m_pData[ResourceManager.IDX_TEXTURE] as Dictionary<string, string>)[_strKey];
    }

}
