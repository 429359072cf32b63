/*
 * Sends book-collection requests to the game server and parses their JSON replies. sendPacket
 * builds m_strPacketURL from Settings.GAME_SERVER_URL plus the first argument, fills
 * m_dicSendValues where one request needs a list of ints, and passes control to the base send.
 * Process reads m_strResponseString, checks RsltCD, and routes each key by m_strPacketName, either
 * into CollectionBookManager or into a BookRewardInfo list. It starts the success or fail
 * coroutine and finally clears m_strPacketURL.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PacketBook : PacketBase
{
	public override void sendPacket(params object[] _arglist)
	{
		// With no arguments, or a null first argument, nothing is sent.
		if (_arglist.Length <= 0)
			return;

		if (_arglist[0] == null)
			return;

		// Clearing first keeps values from an earlier send out of this request.
		m_dicSendValues.Clear();
		string strPacketURL = _arglist[0].ToString();

		if (strPacketURL != null && strPacketURL.Length > 0)
		{
			m_strPacketURL = Settings.GAME_SERVER_URL + strPacketURL;
			
			switch (strPacketURL)
			{
			case H.ⲯʳ:
				break;
			case H.ⲯʲ:
				{
					// This case reads _arglist[1] directly, so callers must pass a second
					// argument, an object[] whose first element is the List<int>.
					if (_arglist[1] == null)
					{
						Debug.LogError("급여일 정보가 없습니다");
						return;
					}

					object[] arrValue = (object[])_arglist[1];

					// If that element is not a List<int>, nothing is added but the request is
					// still sent.
					List<int> aList = arrValue[0] as List<int>;

					if (aList != null)
					{
						m_dicSendValues.Add(H.Ⲯʷ, aList);
						Debug.Log("급여일 갯수 : " + aList.Count.ToString());
					}
				}
				break;
			}
		}
		else
		{
			Debug.LogError(H.ⲯʭ);
			return;
		}
		

		// This is reached for every non-empty URL, including ones no case matches, which go out
		// with an empty value set.
		base.sendPacket();
	}

	public override void recvPacket(params object[] _arglist)
	{
		// 무조건 이 함수 호출해줘야 한다.
		base.recvPacket(_arglist);
	}

	/// <summary>
	/// Process resonse string
	/// </summary>
	protected override IEnumerator Process()
	{
		Debug.ColorLog(m_strResponseString, H.บ );
		if (m_strResponseString != null && m_strResponseString.Length > 0)
		{
			m_dicObjects = Json.Deserialize(m_strResponseString) as Dictionary<string, object>;

			if (m_dicObjects != null)
			{
				int nRsltCD = -1;
				List<BookRewardInfo> aList = new List<BookRewardInfo>();

				foreach (KeyValuePair<string, object> _pair in m_dicObjects)
				{
					if (_pair.Key == null || _pair.Value == null)
						continue;

					string strKey = _pair.Key.ToString();
					string strValue = _pair.Value.ToString();

					if (strKey == null || strKey.Length <= 0
						|| strValue == null || strValue.Length <= 0)
						continue;

					#region RESPONSE_BASE
					if (strKey == "RsltCD")
					{
						// A non-OK code calls PacketFailCode and the break stops reading further
						// keys, so no success coroutine starts later.
						nRsltCD = int.Parse(strValue);

						if (nRsltCD != (int)CommonDefine.EErrorInfoServerPacket.EEISP_OK)
						{
							PacketFailCode(nRsltCD);
							break;
						}
						continue;
					}
					#endregion

					object value = _pair.Value;

					switch (m_strPacketName)
					{
					case H.Ⲯʳ:
						{
							switch (strKey)
							{
							case "bookList":
									List<Book> aBookList = PacketStructures.getObjectListType<Book>(ref value);
									CollectionBookManager.getInstance().setBookList(aBookList);
								break;
							case H.бʷ:
								{
                                    List<object> aObjectList = value as List<object>;
									if (aObjectList != null)
									{
										List<int> aListRewardDay = new List<int>();
										Dictionary<string, object> dicItem;
										foreach (object item in aObjectList)
										{
											dicItem = item as Dictionary<string, object>;
											
											if (dicItem == null)
												continue;

											foreach (KeyValuePair<string, object> _pair7 in dicItem)
											{
												if (_pair7.Key == null || _pair7.Value == null)
													continue;

												// Reusing strKey and strValue is harmless to the
												// outer loop, which reassigns both on each pass.
												strKey = _pair7.Key;
												strValue = _pair7.Value.ToString();

												if (strKey == null || strKey.Length <= 0
													|| strValue == null || strValue.Length <= 0)
													continue;

												switch (strKey)
												{
												case H.Ⲯʬ:
													// For a list [{H.Ⲯʬ: 3}, {H.Ⲯʬ: 7}] this collects
													// [3, 7].
													aListRewardDay.Add(int.Parse(strValue));
													break;
												}
											}
										}
										CollectionBookManager.getInstance().setBookRewardList(aListRewardDay);
									}
								}
								break;
							}
						}
						break;
					case H.Ⲯʲ:
						{
							switch (strKey)
							{
							case H.Ⲯʸ:
								{
									aList = PacketStructures.getObjectListType<BookRewardInfo>(ref value);
								}
								break;
							}
						}
						break;

					}
				}

				// Success needs a RsltCD key parsed as OK; both URL checks are independent, so a
				// URL matching both starts two coroutines.
				if (nRsltCD == (int)CommonDefine.EErrorInfoServerPacket.EEISP_OK)
				{
					if(m_strPacketURL.Contains(H.Ⲯʳ))
					{
						StartCoroutine(StartSuccessFunc());
					}
					if(m_strPacketURL.Contains(H.Ⲯʲ))
					{
						StartCoroutine(StartSuccessFunc(aList));
					}
				}
			}
			else
			{
				// A reply that is not a JSON object counts as a failure.
				StartCoroutine(StartFailFunc());
				m_strPacketURL = string.Empty;
				yield break;
			}
		}
		else
		{
			StartCoroutine(StartFailFunc());
		}

		m_strPacketURL = string.Empty;
	}
}
