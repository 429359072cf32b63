using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Common
{
	/// <summary>
	/// Helpers shared by every screen: releasing references, loading and placing prefabs from the
	/// asset bundles, atlas sprites, layers and sorting, dates and numbers as text, paths and
	/// languages.
	/// </summary>
	public static partial class Util
	{
		public enum eUnitUpdatePartType
		{
			Default,
		}

		// Release ---------------------------------------------------------------------------

		/// <summary>
		/// Drops the reference.
		/// </summary>
		public static void Del<T>(ref T _obj)
		{
			_obj = default(T);
		}

		/// <summary>
		/// Empties the list and drops it.
		/// </summary>
		public static void Del<T>(ref List<T> _list)
		{
			if (_list != null)
				_list.Clear();
			_list = null;
		}

		/// <summary>
		/// Empties each inner list, then the outer list, and drops it.
		/// </summary>
		public static void Del<T>(ref List<List<T>> _list)
		{
			if (_list != null)
			{
				for (int i = 0; i < _list.Count; ++i)
				{
					if (_list[i] != null)
						_list[i].Clear();
				}
				_list.Clear();
			}
			_list = null;
		}

		/// <summary>
		/// Empties the dictionary and drops it.
		/// </summary>
		public static void Del<K, V>(ref Dictionary<K, V> _dic)
		{
			if (_dic != null)
				_dic.Clear();
			_dic = null;
		}

		/// <summary>
		/// Clears the array's slots and drops it.
		/// </summary>
		public static void Del<T>(ref T[] _arr)
		{
			if (_arr != null)
				Array.Clear(_arr, 0, _arr.Length);
			_arr = null;
		}

		public static bool IsNull(object _obj)
		{
			if (_obj == null)
				return true;
			UnityEngine.Object uObj = _obj as UnityEngine.Object;
			return (object)uObj != null && uObj == null;
		}

		// Loading ---------------------------------------------------------------------------

		/// <summary>
		/// Loads an asset: keys below zero (E_AB_GRAPHIC_OBJECT, E_AB_NONE) come from Resources, the
		/// others from their downloaded bundle, falling back to Resources when the bundle is not
		/// loaded or lacks the asset.
		/// </summary>
		public static T getObject<T>(AssetBundleManager.eASSETBUNDLE_KEY _eKey, string _strPath) where T : UnityEngine.Object
		{
			if (string.IsNullOrEmpty(_strPath))
				return null;

			if ((int)_eKey >= 0)
			{
				AssetBundle cBundle = AssetBundleManager.Instance.getAssetBundle(_eKey);
				if (cBundle != null)
				{
					T asset = cBundle.LoadAsset<T>(System.IO.Path.GetFileNameWithoutExtension(_strPath));
					if (asset != null)
						return asset;
				}
			}

			return Resources.Load<T>(_strPath);
		}

		/// <summary>The prefab at the path, or null when there is none (usable as a test).</summary>
		public static UnityEngine.Object PrefabExists(AssetBundleManager.eASSETBUNDLE_KEY _eKey, string _strPath)
		{
			return getObject<GameObject>(_eKey, _strPath);
		}

		/// <summary>
		/// Instantiates the prefab under the parent with its local transform reset and the given name.
		/// Null when the prefab is missing (logged when asked).
		/// </summary>
		public static GameObject LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY _eKey, GameObject _gObjParent, string _strPath, string _strName = null, bool _bErrorLog = false, bool bSetParent = true)
		{
			GameObject gObj = LoadGameObjectNotInit(_eKey, bSetParent ? _gObjParent : null, _strPath, _strName);
			if (gObj == null)
			{
				if (_bErrorLog)
					Debug.LogError("LoadGameObject: not found " + _strPath);
				return null;
			}

			gObj.transform.localPosition = Vector3.zero;
			gObj.transform.localRotation = Quaternion.identity;
			gObj.transform.localScale = Vector3.one;
			return gObj;
		}

		/// <summary>
		/// Instantiates the prefab under the parent, keeping the prefab's own local transform, on the
		/// parent's layer.
		/// </summary>
		public static GameObject LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY _eKey, GameObject _gObjParent, string _strPath, string _strName = null)
		{
			GameObject gObj = LoadGameObjectNotInit(_gObjParent, getObject<GameObject>(_eKey, _strPath), _strName);
			if (gObj != null && _gObjParent != null)
				gObj.layer = _gObjParent.layer;
			return gObj;
		}

		/// <summary>
		/// LoadGameObject, then the component T of the new object (added when the prefab lacks it).
		/// </summary>
		public static GameObject LoadGameObjectWithScript<T>(AssetBundleManager.eASSETBUNDLE_KEY _eKey, out T _cScript, GameObject _gObjParent, string _strPath, string _strName = null, bool _bErrorLog = false) where T : Component
		{
			_cScript = null;
			GameObject gObj = LoadGameObject(_eKey, _gObjParent, _strPath, _strName, _bErrorLog);
			if (gObj == null)
				return null;

			_cScript = gObj.GetComponent<T>();
			if (_cScript == null)
				_cScript = gObj.AddComponent<T>();
			return gObj;
		}

		public static GameObject LoadGameObjectNotInitWithScript<T>(AssetBundleManager.eASSETBUNDLE_KEY _eKey, out T _cScript, GameObject _gObjParent, string _strPath, string _strName) where T : Component
		{
			_cScript = null;
			GameObject gObj = LoadGameObjectNotInit(_eKey, _gObjParent, _strPath, _strName);
			if (gObj == null)
				return null;

			_cScript = gObj.GetComponent<T>();
			return gObj;
		}

		/// <summary>
		/// Instantiates an already loaded object under the parent and returns its component T.
		/// </summary>
		public static GameObject LoadGameObjectNotInitWithScript<T>(out T _cScript, GameObject _gObjParent, UnityEngine.Object _objSource, string _strName) where T : Component
		{
			_cScript = null;
			GameObject gObj = LoadGameObjectNotInit(_gObjParent, _objSource, _strName);
			if (gObj == null)
				return null;

			_cScript = gObj.GetComponent<T>();
			return gObj;
		}

		/// <summary>
		/// Instantiates an already loaded prefab under the parent, keeping the prefab's own local
		/// transform. Null when the source is not a GameObject.
		/// </summary>
		public static GameObject LoadGameObjectNotInit(GameObject _gObjParent, UnityEngine.Object _objSource, string _strName)
		{
			GameObject gObjPrefab = _objSource as GameObject;
			if (gObjPrefab == null)
				return null;

			Vector3 vPos = gObjPrefab.transform.localPosition;
			Quaternion qRot = gObjPrefab.transform.localRotation;
			Vector3 vScale = gObjPrefab.transform.localScale;

			GameObject gObj = UnityEngine.Object.Instantiate(gObjPrefab) as GameObject;
			if (gObj == null)
				return null;

			if (_gObjParent != null)
			{
				gObj.transform.parent = _gObjParent.transform;
				gObj.transform.localPosition = vPos;
				gObj.transform.localRotation = qRot;
				gObj.transform.localScale = vScale;
			}
			if (string.IsNullOrEmpty(_strName) == false)
				gObj.name = _strName;
			return gObj;
		}

		/// <summary>
		/// A copy of the object under the same parent, stored in _gObjTarget.
		/// </summary>
		public static bool duplicateGameObject(GameObject _gObjSource, ref GameObject _gObjTarget)
		{
			if (_gObjSource == null)
				return false;

			_gObjTarget = UnityEngine.Object.Instantiate(_gObjSource) as GameObject;
			_gObjTarget.transform.parent = _gObjSource.transform.parent;
			_gObjTarget.transform.localPosition = _gObjSource.transform.localPosition;
			_gObjTarget.transform.localRotation = _gObjSource.transform.localRotation;
			_gObjTarget.transform.localScale = _gObjSource.transform.localScale;
			_gObjTarget.name = _gObjSource.name;
			return true;
		}

		public static void removeChildObjectAll(GameObject _gObj)
		{
			if (_gObj == null)
				return;

			for (int i = _gObj.transform.childCount - 1; i >= 0; --i)
				UnityEngine.Object.Destroy(_gObj.transform.GetChild(i).gameObject);
		}

		/// <summary>
		/// The first descendant with the name (the object itself counts when _bIncludeSelf is set).
		/// </summary>
		public static GameObject getFindChild(GameObject _gObj, string _strName, bool _bIncludeSelf = false)
		{
			if (_gObj == null || string.IsNullOrEmpty(_strName))
				return null;

			if (_bIncludeSelf && _gObj.name == _strName)
				return _gObj;

			Transform tr = _gObj.transform;
			for (int i = 0; i < tr.childCount; ++i)
			{
				GameObject gChild = tr.GetChild(i).gameObject;
				GameObject gFound = getFindChild(gChild, _strName, true);
				if (gFound != null)
					return gFound;
			}
			return null;
		}

		/// <summary>
		/// The component T on the object or its first descendant that has one.
		/// </summary>
		public static T GetComponentInGameObject<T>(GameObject _gObj) where T : Component
		{
			if (_gObj == null)
				return null;
			T comp = _gObj.GetComponent<T>();
			if (comp != null)
				return comp;
			return _gObj.GetComponentInChildren<T>();
		}

		/// <summary>
		/// Finds the child with the name under the root object and its component T.
		/// </summary>
		public static GameObject GetChildObjectWithScriptFromRootObject<T>(out T _cScript, string _strRootName, string _strChildName) where T : Component
		{
			_cScript = null;
			GameObject gRoot = GameObject.Find(_strRootName);
			GameObject gChild = getFindChild(gRoot, _strChildName, false);
			if (gChild != null)
				_cScript = gChild.GetComponent<T>();
			return gChild;
		}

		// Layers, sorting, animation --------------------------------------------------------

		/// <summary>Sets the layer on the object and its children; _bLayer also takes inactive ones.</summary>
		public static void setLayerRecursively(GameObject _gObj, int _nLayer, bool _bLayer = false)
		{
			if (_gObj == null)
				return;
			if (_bLayer == false && _gObj.activeSelf == false)
				return;

			_gObj.layer = _nLayer;
			for (int i = 0; i < _gObj.transform.childCount; ++i)
				setLayerRecursively(_gObj.transform.GetChild(i).gameObject, _nLayer, _bLayer);
		}

		/// <summary>
		/// Sets the sorting order of every renderer under the object.
		/// </summary>
		public static void setSortingOrder(GameObject _gObj, int _nOrder)
		{
			if (_gObj == null)
				return;
			foreach (Renderer ren in _gObj.GetComponentsInChildren<Renderer>(true))
				ren.sortingOrder = _nOrder;
		}

		/// <summary>
		/// Plays the clip on the object's Animation (or a child's); false when it has no such clip.
		/// </summary>
		public static bool playAnimation(GameObject _gObj, eANIMATIONCLIP _eClip, float _fFadeLength = 0.3f)
		{
			if (_gObj == null)
				return false;

			Animation anim = _gObj.GetComponent<Animation>();
			if (anim == null)
				anim = _gObj.GetComponentInChildren<Animation>();
			if (anim == null)
				return false;

			string strClip = StringsManager.GetAnimationString(_eClip);
			if (anim[strClip] == null)
				return false;

			if (_fFadeLength <= 0f)
				anim.Play(strClip);
			else
				anim.CrossFade(strClip, _fFadeLength);
			return true;
		}

		public static Camera getCamera(string _strName)
		{
			GameObject gObj = GameObject.Find(_strName);
			return gObj != null ? gObj.GetComponent<Camera>() : null;
		}

		public static void updateFieldOfView(float _fFieldOfView, string _strCameraName)
		{
			Camera cam = getCamera(_strCameraName);
			if (cam != null)
				cam.fieldOfView = _fFieldOfView;
		}

		// Atlases and sprites ---------------------------------------------------------------

		/// <summary>
		/// Puts the sprite of the atlas on the UISprite; atlases are loaded once and kept in
		/// UI_Manager.m_dicAtlasObjList.
		/// </summary>
		// allowUpDown is accepted for callers that pass it; it changes nothing here.
		public static void SetAtlasImg(ref UISprite _spr, string _strAtlasPath, string _strSpriteName, bool _bMakePixelPerfect = false, bool allowUpDown = true)
		{
			if (_spr == null)
				return;

			UIAtlas atlas = GetAtlas(_strAtlasPath);
			if (atlas != null)
				_spr.atlas = atlas;
			_spr.spriteName = _strSpriteName;
			if (_bMakePixelPerfect)
				_spr.MakePixelPerfect();
		}

		private static UIAtlas GetAtlas(string _strAtlasPath)
		{
			if (string.IsNullOrEmpty(_strAtlasPath))
				return null;

			GameObject gObj;
			if (UI_Manager.m_dicAtlasObjList.TryGetValue(_strAtlasPath, out gObj) == false || gObj == null)
			{
				gObj = Resources.Load<GameObject>(_strAtlasPath);
				if (gObj == null)
					return null;
				UI_Manager.m_dicAtlasObjList[_strAtlasPath] = gObj;
			}
			return gObj.GetComponent<UIAtlas>();
		}

		/// <summary>
		/// Fits the sprite into a box of the given size, keeping its aspect ratio.
		/// </summary>
		public static void SetAtlasRatio(ref UISprite _spr, float _fWidth, float _fHeight)
		{
			if (_spr == null)
				return;

			_spr.MakePixelPerfect();
			float fW = _spr.width;
			float fH = _spr.height;
			if (fW <= 0f || fH <= 0f)
				return;

			float fScale = Mathf.Min(_fWidth / fW, _fHeight / fH);
			_spr.width = Mathf.RoundToInt(fW * fScale);
			_spr.height = Mathf.RoundToInt(fH * fScale);
		}

		public static void SetCostTypeAtlasImg(ref UISprite _spr, COMMONTYPE.eCOSTTYPE _eCostType, bool _bMakePixelPerfect = true)
		{
			SetAtlasImg(ref _spr, COST_ATLAS_PATH, string.Format("icon_cost_{0}", _eCostType.ToString().ToLower()), _bMakePixelPerfect);
		}

		/// <summary>
		/// A summon ticket given with its gacha (GachaInfo, its code, or the attendance row) shows
		/// that gacha's own icon; other rewards show the icon of their type.
		/// </summary>
		public static void SetRewardTypeAtlasImg(ref UISprite _spr, COMMONTYPE.eREWARDTYPE _eRewardType, bool _bMakePixelPerfect = false, object _cInfo = null)
		{
			GachaInfo cGacha = _cInfo as GachaInfo;
			if (cGacha == null && _eRewardType == COMMONTYPE.eREWARDTYPE.SUMMON_TICKET && (_cInfo is int || _cInfo is AttendanceTable))
				cGacha = ManagerBase<GachaInfoManager>.getInstance().GetGachaInfo_byUID(_cInfo is int ? (int)_cInfo : ((AttendanceTable)_cInfo).code1);
			if (cGacha != null)
			{
				SetAtlasImg(ref _spr, cGacha.m_strAtlasPath, cGacha.m_strIconName, _bMakePixelPerfect);
				return;
			}
			SetAtlasImg(ref _spr, COST_ATLAS_PATH, string.Format("icon_reward_{0}", _eRewardType.ToString().ToLower()), _bMakePixelPerfect);
		}

		private const string COST_ATLAS_PATH = "atlas_icon";

		// Text ------------------------------------------------------------------------------

		public static string GetCommaString(long _nValue)
		{
			return _nValue.ToString("#,##0");
		}

		public static string getRegexReplace(string _strPattern, string _strInput, string _strReplacement, RegexOptions _eOptions = RegexOptions.None)
		{
			if (_strInput == null)
				return null;
			return Regex.Replace(_strInput, _strPattern, _strReplacement, _eOptions);
		}

		public static Color GetColor(int _r, int _g, int _b, int _a)
		{
			return new Color(_r / 255f, _g / 255f, _b / 255f, _a / 255f);
		}

		public static string ColorToHexString(Color _color)
		{
			return string.Format("{0:X2}{1:X2}{2:X2}", (int)(Mathf.Clamp01(_color.r) * 255f), (int)(Mathf.Clamp01(_color.g) * 255f), (int)(Mathf.Clamp01(_color.b) * 255f));
		}

		public static byte[] GetBytes(string _str)
		{
			return Encoding.UTF8.GetBytes(_str ?? string.Empty);
		}

		public static int GetByteCount(string _str)
		{
			return Encoding.UTF8.GetByteCount(_str ?? string.Empty);
		}

		/// <summary>
		/// The text of at most _nCount bytes from _nIndex, never cutting a character in two.
		/// </summary>
		public static string GetByteToString(byte[] _bytes, int _nIndex, int _nCount)
		{
			if (_bytes == null || _nIndex >= _bytes.Length)
				return string.Empty;

			int nCount = Math.Min(_nCount, _bytes.Length - _nIndex);
			// Back off continuation bytes so the cut falls on a character boundary.
			while (nCount > 0 && _nIndex + nCount < _bytes.Length && (_bytes[_nIndex + nCount] & 0xC0) == 0x80)
				nCount--;
			return Encoding.UTF8.GetString(_bytes, _nIndex, nCount);
		}

		/// <summary>
		/// The nickname without the commas and colons that separate the chat packet's fields.
		/// </summary>
		public static string GetNickName(string _strNickname)
		{
			if (string.IsNullOrEmpty(_strNickname))
				return string.Empty;
			return _strNickname.Replace(",", string.Empty).Replace(":", string.Empty);
		}

		// Dates -----------------------------------------------------------------------------

		private static readonly DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// A server time (milliseconds since 1970-01-01 UTC) as local time.
		/// </summary>
		public static DateTime GetDateTime(long _lServerTime)
		{
			return EPOCH.AddMilliseconds(_lServerTime).ToLocalTime();
		}

		/// <summary>
		/// The current server time (the local clock before the server has sent one).
		/// </summary>
		public static void GetCurrentTime(ref DateTime _dt)
		{
			DontDestroyInstance cInstance = SingletonTemplate<DontDestroyInstance>.Instance;
			_dt = (cInstance != null && cInstance.ServerTime != DateTime.MinValue) ? cInstance.ServerTime : DateTime.Now;
		}

		public static bool IsBeetweenDateTime_Now(DateTime _dtStart, DateTime _dtEnd)
		{
			DateTime dtNow = DateTime.Now;
			GetCurrentTime(ref dtNow);
			return _dtStart <= dtNow && dtNow <= _dtEnd;
		}

		/// <summary>
		/// A server time as "yyyy.MM.dd HH:mm:ss".
		/// </summary>
		public static void GetTimeInfo(long _lServerTime, out string _strDate)
		{
			_strDate = GetDateTime(_lServerTime).ToString("yyyy.MM.dd HH:mm:ss");
		}

		/// <summary>
		/// Seconds as "hh:mm:ss", or "mm:ss" when _bShowHour is false and under an hour.
		/// </summary>
		public static void GetHHMMSS(int _nSeconds, out string _strTime, bool _bShowHour)
		{
			int nSec = Math.Max(0, _nSeconds);
			int nHour = nSec / 3600;
			int nMin = (nSec % 3600) / 60;
			nSec %= 60;
			if (_bShowHour == false && nHour == 0)
				_strTime = string.Format("{0:00}:{1:00}", nMin, nSec);
			else
				_strTime = string.Format("{0:00}:{1:00}:{2:00}", nHour, nMin, nSec);
		}

		// Files and paths -------------------------------------------------------------------

		public static string getDownloadDataPath(string _strFileName, string _strSubFolder)
		{
			string strRoot = NativeUtils.getDownloadPath(null);
			if (string.IsNullOrEmpty(strRoot))
				return null;
			if (string.IsNullOrEmpty(_strSubFolder) == false)
				strRoot = System.IO.Path.Combine(strRoot, _strSubFolder);
			return System.IO.Path.Combine(strRoot, _strFileName);
		}

		public static string getStreamingAssetsDataPath(string _strFileName)
		{
			return NativeUtils.getStreamingAssetsPath(null) + _strFileName;
		}

		/// <summary>
		/// Localised files live under localize/ on the CDN.
		/// </summary>
		public static bool IsLocalizationFile(string _strFileName)
		{
			return _strFileName != null && _strFileName.StartsWith("localize", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// CRC-32 of the file; 0 when it does not exist.
		/// </summary>
		public static uint GetFileCRC(string _strFilePath)
		{
			if (string.IsNullOrEmpty(_strFilePath) || File.Exists(_strFilePath) == false)
				return 0;

			uint crc = 0xFFFFFFFF;
			using (FileStream fs = File.OpenRead(_strFilePath))
			{
				byte[] buffer = new byte[8192];
				int nRead;
				while ((nRead = fs.Read(buffer, 0, buffer.Length)) > 0)
				{
					for (int i = 0; i < nRead; ++i)
					{
						crc ^= buffer[i];
						for (int k = 0; k < 8; ++k)
							crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
					}
				}
			}
			return ~crc;
		}

		public static object JSONDeserialize(string _strJSON)
		{
			return Json.Deserialize(_strJSON);
		}

		public static T CloneObject<T>(T _obj) where T : class
		{
			if (_obj == null)
				return null;
			return typeof(T).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(_obj, null) as T;
		}

		// Language --------------------------------------------------------------------------

		/// <summary>
		/// The chat language code of a client language ("zh-hans" style names become "zh_hans").
		/// </summary>
		public static string GetLanguageCode(string _strClientLanguage)
		{
			if (string.IsNullOrEmpty(_strClientLanguage))
				return COMMONTYPE.eLangCode.en.ToString();
			return _strClientLanguage.ToLower().Replace('-', '_');
		}

		public static COMMONTYPE.eLangCode GetCurrenLangagueCode()
		{
			string strCode = GetLanguageCode(Settings.CLIENT_LANGUAGE);
			for (int i = 0; i < (int)COMMONTYPE.eLangCode.MAX; ++i)
			{
				if (((COMMONTYPE.eLangCode)i).ToString() == strCode)
					return (COMMONTYPE.eLangCode)i;
			}
			return COMMONTYPE.eLangCode.en;
		}

		/// <summary>
		/// True for the sixteen languages of eLangCode.
		/// </summary>
		public static bool IsService_16_Nation(string _strLanguage)
		{
			string strCode = GetLanguageCode(_strLanguage);
			for (int i = 0; i < (int)COMMONTYPE.eLangCode.MAX; ++i)
			{
				if (((COMMONTYPE.eLangCode)i).ToString() == strCode)
					return true;
			}
			return false;
		}

		// Fonts and images of the language ---------------------------------------------------

		/// <summary>
		/// Puts the language's font (UI_Manager.CurrentLocalFont) on every label under the object and
		/// returns it; labels keep their font while none is set.
		/// </summary>
		public static Font ConvertLocalFont(GameObject _gObj)
		{
			Font font = UI_Manager.CurrentLocalFont;
			if (_gObj == null || font == null)
				return font;

			foreach (UILabel lbl in _gObj.GetComponentsInChildren<UILabel>(true))
				lbl.trueTypeFont = font;
			return font;
		}

		/// <summary>
		/// Shows the language's variant of the sprite ("name_language") when its atlas has one.
		/// </summary>
		public static void ConvertLocalImage(ref UISprite _spr)
		{
			if (_spr == null || _spr.atlas == null || string.IsNullOrEmpty(_spr.spriteName))
				return;

			string strLocal = string.Format("{0}_{1}", _spr.spriteName, GetLanguageCode(Settings.CLIENT_LANGUAGE));
			if (_spr.atlas.GetSprite(strLocal) != null)
				_spr.spriteName = strLocal;
		}

		// Application -----------------------------------------------------------------------

		public static void KillApplication()
		{
			Application.Quit();
		}

		public static NetworkReachability getNetworkStats()
		{
			return Application.internetReachability;
		}

		public static bool TouchStart()
		{
			if (Input.touchCount > 0)
				return Input.GetTouch(0).phase == TouchPhase.Began;
			return Input.GetMouseButtonDown(0);
		}

		public static bool TouchEnd()
		{
			if (Input.touchCount > 0)
			{
				TouchPhase phase = Input.GetTouch(0).phase;
				return phase == TouchPhase.Ended || phase == TouchPhase.Canceled;
			}
			return Input.GetMouseButtonUp(0);
		}

		/// <summary>
		/// Whether the player has enough of the goods.
		/// </summary>
		public static bool IsCostEnough(COMMONTYPE.eCOSTTYPE _eCostType, int _nCost)
		{
			return UserInfo.getInstance().IsEnoughCost(_eCostType, _nCost);
		}

		/// <summary>Shuffles the list in place and returns it.</summary>
		public static List<T> ShuffleList<T>(List<T> _list)
		{
			if (_list == null)
				return null;
			System.Random rnd = new System.Random();
			for (int i = _list.Count - 1; i > 0; --i)
			{
				int j = rnd.Next(i + 1);
				T tmp = _list[i];
				_list[i] = _list[j];
				_list[j] = tmp;
			}
			return _list;
		}
	}
}
