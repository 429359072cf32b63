/*
 * Collects XML table sources per parser and then loads them one per frame. The text comes from
 * asset bundles, or from files on disk when BUILD_VER_TYPE is EB_VER_QA_DEV, and goes to each
 * XMLParser in plain or decrypted form. AddXMLParser fills m_dicXMLParser. ParseList works out the
 * progress step and runs LoadDatas. Once every table is parsed, the registrations are cleared and
 * global managers are set up, and then InitLoading starts either the in-game test or the ordered
 * login chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ParserListManager : MonoBehaviour
{
	/// <summary>
	/// Maps each parser to the tables it reads, in registration order. AddXMLParser creates it and
	/// LoadDatas empties it at the end, so each ParseList needs fresh registrations.
	/// </summary>
	public Dictionary<DataParser, List<DataParseInfo>> m_dicXMLParser;

	/// <summary>
	/// Chooses between the crypt and plain load calls for every table in one ParseList run.
	/// </summary>
	private bool m_bIS_DECRYPTOR;

	private float m_fProgressValue;

	private float m_fProgressTickValue;

	/// <summary>
	/// Shared buffer that LoadData fills and LoadDatas reads; only one file is read at a time.
	/// </summary>
	private string strDataBuf;

	/// <summary>
	/// Registering the same parser again appends another entry to its list, which moves that parser
	/// onto the table-index load calls in LoadDatas.
	/// </summary>
	public void AddXMLParser(DataParser _cParser, string _path, string _strExtendKey, int _nTableIdx = 0)
	{
		if (this.m_dicXMLParser == null)
		{
			this.m_dicXMLParser = new Dictionary<DataParser, List<DataParseInfo>>();
		}
		DataParseInfo dataParseInfo = new DataParseInfo();
		dataParseInfo.m_strPath = _path;
		dataParseInfo.m_strExtendKey = _strExtendKey;
		dataParseInfo.m_nTableIdx = _nTableIdx;
		dataParseInfo.m_bLoaded = false;
		if (this.m_dicXMLParser.ContainsKey(_cParser))
		{
			this.m_dicXMLParser[_cParser].Add(dataParseInfo);
		}
		else
		{
			List<DataParseInfo> list = new List<DataParseInfo>();
			list.Add(dataParseInfo);
			this.m_dicXMLParser.Add(_cParser, list);
		}
	}

	public void ParseList(bool _bIS_DECRYPTOR, int _nProgressValue)
	{
		this.m_bIS_DECRYPTOR = _bIS_DECRYPTOR;
		this.m_fProgressValue = (float)_nProgressValue;
		// Counts every registered table; AddXMLParser must have run first, since it creates the
		// dictionary.
		int nFileCount = 0;
		Dictionary<DataParser, List<DataParseInfo>>.Enumerator enumerator = this.m_dicXMLParser.GetEnumerator();
		while (enumerator.MoveNext())
		{
			KeyValuePair<DataParser, List<DataParseInfo>> current = enumerator.Current;
			List<DataParseInfo> value = current.Value;
			if (value != null)
			{
				nFileCount += value.Count;
			}
		}
		// Spreads the remaining progress evenly: starting at 20 with 8 tables gives (100 - 20) / 8
		// = 10 per table, reaching 100 after the last one.
		this.m_fProgressTickValue = (100f - this.m_fProgressValue) / (float)nFileCount;
		// Outside play mode the iterator is stepped in a plain loop, so the whole load finishes
		// before ParseList returns and the yielded values are ignored.
		if (!Application.isPlaying)
		{
			IEnumerator enumerator2 = this.LoadDatas();
			while (enumerator2.MoveNext())
			{
			}
		}
		else
		{
			base.StartCoroutine(this.LoadDatas());
		}
	}

	/// <summary>
	/// Returns its text through strDataBuf, not through the yield. The caller empties the buffer
	/// first, so the file is read at least once, and an empty file is reread after every yield
	/// until it has text.
	/// </summary>
	private IEnumerator LoadData(string _strPath)
	{
		while (this.strDataBuf == null || this.strDataBuf.Length <= 0)
		{
			this.strDataBuf = File.ReadAllText(_strPath);
			yield return this.strDataBuf;
		}
		yield break;
	}

	private IEnumerator LoadDatas()
	{
		yield return null;
		int nEtcTableCount = 0;
		AssetBundle assetBundle_XML = null;
		AssetBundle assetBundle_XML_LOCALIZATION = null;
		// Outside EB_VER_QA_DEV the text comes from two asset bundles. If either bundle is
		// missing, the load stops here, the registrations are kept, and none of the later setup
		// runs.
		if (Settings.BUILD_VER_TYPE != AssetBundleManager.eBUILD_VER_TYPE.EB_VER_QA_DEV)
		{
			assetBundle_XML = AssetBundleManager.Instance.getAssetBundle(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_XML);
			assetBundle_XML_LOCALIZATION = AssetBundleManager.Instance.getAssetBundle(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_LOCALIZATION_XML);
			if (assetBundle_XML == null || assetBundle_XML_LOCALIZATION == null)
			{
				Debug.Log("번들");
				yield break;
			}
		}
		Dictionary<DataParser, List<DataParseInfo>>.Enumerator enumrator = this.m_dicXMLParser.GetEnumerator();
		while (enumrator.MoveNext())
		{
			KeyValuePair<DataParser, List<DataParseInfo>> kv = enumrator.Current;
			List<DataParseInfo> list = kv.Value;
			XMLParser kParser = kv.Key as XMLParser;
			if (list != null)
			{
				// A parser with several tables gets the index-taking load calls and skips entries
				// already marked loaded; a single-table parser takes the branch below.
				if (list.Count > 1)
				{
					nEtcTableCount = 0;
					while (nEtcTableCount < list.Count)
					{
						if (!list[nEtcTableCount].m_bLoaded)
						{
							if (Settings.BUILD_VER_TYPE != AssetBundleManager.eBUILD_VER_TYPE.EB_VER_QA_DEV)
							{
								TextAsset textAsset = null;
								// Only the stage2015 key reads from the XML bundle; every other
								// key reads from the localization bundle.
								if (list[nEtcTableCount].m_strExtendKey == "stage2015")
								{
									textAsset = (assetBundle_XML.Load(list[nEtcTableCount].m_strPath) as TextAsset);
								}
								else
								{
									textAsset = (assetBundle_XML_LOCALIZATION.Load(list[nEtcTableCount].m_strPath) as TextAsset);
								}
								// A missing asset logs an error and ends the whole load. Tables
								// before it stay marked loaded and the rest are left untouched.
								if (textAsset == null)
								{
									Debug.LogError("구조체 데이터를 로드하는데 실패했습니다. : " + list[nEtcTableCount].m_strPath);
									yield break;
								}
								if (this.m_bIS_DECRYPTOR)
								{
									kParser.loadXMLWithCryptStream(list[nEtcTableCount].m_nTableIdx, "NoIndex", "NoRow", textAsset.text, list[nEtcTableCount].m_strExtendKey);
								}
								else
								{
									kParser.loadXMLWithStream(list[nEtcTableCount].m_nTableIdx, textAsset.text, list[nEtcTableCount].m_strExtendKey);
								}
							}
							else
							{
								this.strDataBuf = string.Empty;
								yield return base.StartCoroutine(this.LoadData(list[nEtcTableCount].m_strPath));
								if (this.m_bIS_DECRYPTOR)
								{
									kParser.loadXMLWithCryptStream(list[nEtcTableCount].m_nTableIdx, "NoIndex", "NoRow", this.strDataBuf, list[nEtcTableCount].m_strExtendKey);
								}
								else
								{
									kParser.loadXMLWithStream(list[nEtcTableCount].m_nTableIdx, this.strDataBuf, list[nEtcTableCount].m_strExtendKey);
								}
							}
							// Marking the entry lets a rerun after a failed load skip it in this
							// branch.
							list[nEtcTableCount].m_bLoaded = true;
							this.m_fProgressValue += this.m_fProgressTickValue;
							if (Application.isPlaying)
							{
								// The loading bar shows only the last tenth: progress 20 shows 92,
								// and progress 100 shows 100.
								SingletonTemplate<LoadingInstance>.Instance.SetProgress((int)(90f + this.m_fProgressValue / 10f));
							}
							yield return null;
						}
						nEtcTableCount++;
					}
				}
				else
				{
					// Exactly one entry: list[0] is loaded without a table index and without
					// checking m_bLoaded.
					nEtcTableCount = 0;
					if (Settings.BUILD_VER_TYPE != AssetBundleManager.eBUILD_VER_TYPE.EB_VER_QA_DEV)
					{
						TextAsset textAsset2 = null;
						if (list[nEtcTableCount].m_strExtendKey == "stage2015")
						{
							textAsset2 = (assetBundle_XML.Load(list[nEtcTableCount].m_strPath) as TextAsset);
						}
						else
						{
							textAsset2 = (assetBundle_XML_LOCALIZATION.Load(list[nEtcTableCount].m_strPath) as TextAsset);
						}
						if (textAsset2 == null)
						{
							Debug.LogError("구조체 데이터를 로드하는데 실패했습니다. : " + list[nEtcTableCount].m_strPath);
							yield break;
						}
						if (this.m_bIS_DECRYPTOR)
						{
							kParser.loadXMLWithCryptStream("NoIndex", "NoRow", textAsset2.text, list[nEtcTableCount].m_strExtendKey);
						}
						else
						{
							kParser.loadXMLWithStream(textAsset2.text, list[nEtcTableCount].m_strExtendKey);
						}
					}
					else
					{
						this.strDataBuf = string.Empty;
						yield return base.StartCoroutine(this.LoadData(list[nEtcTableCount].m_strPath));
						if (this.m_bIS_DECRYPTOR)
						{
							kParser.loadXMLWithCryptStream("NoIndex", "NoRow", this.strDataBuf, list[nEtcTableCount].m_strExtendKey);
						}
						else
						{
							kParser.loadXMLWithStream(this.strDataBuf, list[nEtcTableCount].m_strExtendKey);
						}
					}
					list[nEtcTableCount].m_bLoaded = true;
					this.m_fProgressValue += this.m_fProgressTickValue;
					if (Application.isPlaying)
					{
						SingletonTemplate<LoadingInstance>.Instance.SetProgress((int)(90f + this.m_fProgressValue / 10f));
					}
					yield return null;
				}
			}
		}
		// Drops all registrations before GC.Collect, so a later ParseList needs new AddXMLParser
		// calls.
		Dictionary<DataParser, List<DataParseInfo>>.Enumerator enumrator2 = this.m_dicXMLParser.GetEnumerator();
		while (enumrator2.MoveNext())
		{
			KeyValuePair<DataParser, List<DataParseInfo>> kv2 = enumrator2.Current;
			kv2.Value.Clear();
		}
		this.m_dicXMLParser.Clear();
		GC.Collect();
		// Global setup runs only after every table is parsed, and InOrderDelegateManager is
		// initialized before InitLoading hands it the login steps.
		this.LoadGlobalVariables_AndEtcLoads();
		SingletonTemplate<InOrderDelegateManager>.Instance.Init();
		base.StartCoroutine(this.InitLoading());
		yield break;
	}

	/// <summary>
	/// Stage links are set first. The tutorial data loads only if TutorialManager exists. The
	/// localization manager prefab is loaded from Resources and instantiated, and a missing prefab
	/// only logs an error.
	/// </summary>
	private void LoadGlobalVariables_AndEtcLoads()
	{
		ManagerBase<StageManager>.getInstance().SetStagePrevNext();
		// The global objects (element effects, animation names, TCP queues) need the tables above.
		SingletonTemplate<GlobalGameObject>.Instance.Init();
		if (TutorialManager.Instance != null)
		{
			TutorialManager.Instance.ClearValues();
			TutorialManager.Instance.LoadData();
		}
		GameObject gObjPrefab = Resources.Load("Common/LocalizeResourceManager") as GameObject;
		if (gObjPrefab == null)
		{
			Debug.LogError("현지화 리소스 매니저 인스턴스가 잘못되었습니다.");
			return;
		}
		GameObject gObjInstance = UnityEngine.Object.Instantiate(gObjPrefab) as GameObject;
		if (gObjInstance == null)
		{
			return;
		}
	}

	private IEnumerator InitLoading()
	{
		yield return null;
		// InGameStarter.m_bTest picks the in-game test path instead of the login chain.
		if (InGameStarter.m_bTest)
		{
			this.SetInGameTest();
		}
		else
		{
			this.SetLoginLoading();
		}
		yield break;
	}

	private void SetLoginLoading()
	{
		// Queues five init steps under LOGIN in this order, then calls CallNext with LOGIN and 0.
		SingletonTemplate<InOrderDelegateManager>.Instance.SetDelegateList(eInOrderType.LOGIN, new InOrderDelegateBase.delegateFunc[]
		{
			new InOrderDelegateBase.delegateFunc(SingletonTemplate<LoadingInstance>.Instance.Init),
			new InOrderDelegateBase.delegateFunc(SingletonTemplate<ChatNetworkInstance>.Instance.Init),
			new InOrderDelegateBase.delegateFunc(SingletonTemplate<RankingInstance>.Instance.Init),
			new InOrderDelegateBase.delegateFunc(SingletonTemplate<IAPInstance>.Instance.Init),
			new InOrderDelegateBase.delegateFunc(SingletonTemplate<LoginInstance>.Instance.RequestServerTime)
		});
		SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.LOGIN, 0);
	}

	private void SetInGameTest()
	{
		// If no object named InGameStarter exists, or it lacks InGameTestStarter, nothing happens.
		GameObject gameObject = GameObject.Find("InGameStarter");
		if (gameObject != null)
		{
			InGameTestStarter component = gameObject.GetComponent<InGameTestStarter>();
			if (component != null)
			{
				component.InitTest();
			}
		}
	}
}
