using UnityEngine;

public class EscapeKeyManager : MonoBehaviour {
	
	private UIPopup_Default m_popupExit = null;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(NetManager.Instance != null)
			{
				if(NetManager.Instance.m_bIsShowNetworkCrashPopup == true)
				{
					if( UI_Manager.Instance.m_StackUIPopupBase.Count > 0 )
					{
						UIPopup_Default popup_default = (UIPopup_Default)UI_Manager.Instance.m_StackUIPopupBase.Peek();

						if(popup_default != null)
							popup_default.OnEscapeDefaultEvent();

						return;
					}
				}
			}
					
			//씬 클릭 시에만 가능
			if(SceneManager.Instance.IsDone == false)
				return;

			// 툴팁 화면 지우기
			if(GameTooltip.mInstance != null && GameTooltip.mInstance.m_cTooltipList != null)
				if(GameTooltip.mInstance.m_cTooltipList.Count > 0)
				{
					for(int i = 0; i < GameTooltip.mInstance.m_cTooltipList.Count; ++i)
					{
						GameTooltip.mInstance.m_cTooltipList[i].ActiveOff();
					}
				}
			
			//UI 생성 후 초기화 시에만 가능
			if(UI_Manager.Instance != null)
				if(UI_Manager.Instance.m_bIsOpeningUI == true)
					return;

			//UI 강제 이동중에는 못백한다
			if(SceneManager.Instance.IsForceMoveUI() == true)
				return;
			
			if(Application.loadedLevelName == "Login") //로그인 씬
			{
				LoginInstance loginInstance = SingletonTemplate<LoginInstance>.Instance;

				// 네트워크 서버 씬에서 접속종료 팝업 띄웠을 때
				if(loginInstance.m_cSelectChannel != null)
					if(loginInstance.m_cSelectChannel.m_cLoginPopup != null)
						if(loginInstance.m_cSelectChannel.m_cLoginPopup.m_bLogin == true)
							if(loginInstance.m_cSelectChannel.m_cLoginPopup.m_gObjUI.gameObject.activeSelf == true)
							{
								loginInstance.m_cSelectChannel.OnBackButtonEvent();
								return;
							}
				
				// QuitApplication UI끼리는 못열도록
				if(UI_Manager.Instance.m_StackUIPopupBase.Count > 0)
				{
					UIPopupBase popupBase = UI_Manager.Instance.m_StackUIPopupBase.Peek();
					if(popupBase != null)
						if(popupBase.name.Contains("QuitApplication") == true)
							return;
				}
				return;
			}
			else if (TutorialManager.Instance.ON_TUTORIAL)
			{
				if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_IN_GAME
					&& UI_Manager.Instance.m_StackUIPopupBase.Count > 0)
				{
					UIPopupBase popupBase = UI_Manager.Instance.m_StackUIPopupBase.Peek();
					if (popupBase != null && popupBase.name.Contains("UIPopup_InGame_Pause"))
					{
						popupBase.ClosePopup();
						return;
					}
				}
				if (TutorialManager.Instance.IS_ACTIVE_SKIP_BTN)
				{
					TutorialManager.Instance.SkipManually();
				}
				return;
			}
			else
			{
				if (TutorialManager.Instance.m_cTutorial.m_cOutGameTutorial.m_cInstruction.gameObject.activeSelf)
				{
					TutorialManager.Instance.m_cTutorial.m_cOutGameTutorial.m_cInstruction.ForceSkip();
					return;
				}
			}

			//현재 팝업 창이 열려 있을때
			if(UI_Manager.Instance.IsOpenPopup() == true)
			{
				// 닉네임 정해지지 않았을때는 
				// 안드로이드의 Back버튼 강제로 입력하지 않도록
				if(UserInfo.getInstance().m_cAccountInfo != null)
				{
					if ((UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_IN_GAME)
						|| (UserInfo.getInstance().m_cAccountInfo.nickName == null || UserInfo.getInstance().m_cAccountInfo.nickName == string.Empty))
					{
						UIMainLobby uiLobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);

						if(uiLobby != null)
						{
							UIInputNickName uiInputNickName = uiLobby.GetComponentInChildren<UIInputNickName>();

							if(uiInputNickName != null)
							{
								if(uiInputNickName.Active == true)
								{
									if(m_popupExit == null)
									{
										m_popupExit = UI_Manager.Instance.GetOpenExitGamePopup(ExitOk, ExitCancel);
									}
									else
									{
										UI_Manager.Instance.ClosePopup();
										m_popupExit = null;
									}

									return;
								}
							}
						}
					}
				}

				ChatManager chatManager = SingletonTemplate<ChatManager>.Instance;
				if (chatManager != null
					&& chatManager.m_cChatGroup != null
					&& chatManager.m_cChatGroup.m_cLangOption != null)
				{
					if (chatManager.m_cChatGroup.m_cLangOption.gameObject.activeSelf == true)
					{
						chatManager.m_cChatGroup.CloseLangOption();
						return;
					}
				}
				
				//아레나에서는 체크 예외 처리
				UITeamManage ui_team_manage = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
				if(ui_team_manage != null)
					if(ui_team_manage.m_eTeamManageType == UITeamManage.eTeamManageType.ETMT_ARENA)
						if(GlobalVariables.g_eArenaMode == UIArena.eMode.FREE)
					{	
						UIPopup_Common ui_popup_common = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);

						if(ui_popup_common != null)
							if(ui_popup_common.m_cUIPopup_Searching != null)
								if(ui_popup_common.m_cUIPopup_Searching.gameObject.activeSelf == true)
						{
							UIPopup_Searching searching = ui_popup_common.m_cUIPopup_Searching;

							if(searching.m_bOnSearching == true)
							{
								searching.m_dgSetClose = ui_team_manage.OnMatchingCancel;
							}
						}
					}

				UI_Manager.Instance.ClosePopup();
				m_popupExit = null;

				UIPopup_Common ui_common = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
				if(ui_common != null)
				{
					//가챠 결과 팝업의 SKIP처리 
					UIPopup_Gacha_Result gacha_result_popup = ui_common.GetPopup(UIPopup_Common.ePopupType.PT_GACHA_RESULT) as UIPopup_Gacha_Result;
					if(gacha_result_popup != null)
						if(gacha_result_popup.gameObject.activeSelf == true)
							if(gacha_result_popup.m_gObjBeforeOpen.activeSelf)
						{
							gacha_result_popup.OnSkip();
							return;
						}
				}
				return;
			}

			//인게임팝업
			UIOrdealSea orde = UI_Manager.Instance.GetUI_Script<UIOrdealSea>(eUI_InstanceType.EUI_ORDEAL_SEA);
			if (orde != null && orde.gameObject.activeSelf && !orde.bClosingUI)
			{
				orde.Close();
				return;
			}
			else if(UI_Manager.Instance.CloseUIInstancePopup() == true)
			{
				return;
			}

			//로비 씬  인지 확인후 이전 UI로 이동 처리
			if(Application.loadedLevelName == Common.Define.LOBBY_SCENE_NAME)
			{
				switch(UI_Manager.Instance.UI_CurInstanceType)
				{
				case eUI_InstanceType.EUI_MAIN_LOBBY:
					{
						UIMainLobby mainLobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
						if(mainLobby)
						{
							if(mainLobby.GetIsOpenHeroIconList())
							{
								mainLobby.ShowLeaderList();
								return;
							}
						}

					} 
					break;
				case eUI_InstanceType.EUI_TEAM_MANAGE:
					{
						UITeamManage uiTeamManage = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
						if(uiTeamManage != null)
							if(uiTeamManage.CloseHelperPopup())
							return;
					}break;
				case eUI_InstanceType.EUI_FRIENDS:
					{
						UIFriends friends = UI_Manager.Instance.GetUI_Script<UIFriends>(eUI_InstanceType.EUI_FRIENDS);
						if(friends != null)
							if(friends.IsRewardPopupOpen())
						{
							friends.RewardWindowClose();
							return;
						}
					}break;
				case eUI_InstanceType.EUI_HERO_MANAGE:
					{
						UIHeroManage ui_heroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);

						if(ui_heroManage != null)
							if(ui_heroManage.m_cEliteBtns != null)
								if(ui_heroManage.m_cEliteBtns.gameObject.activeSelf == true)
							{
								ui_heroManage.m_cEliteBtns.Show(false);
								return;
							}
					}break;

				case eUI_InstanceType.EUI_PRODUCE:
					{
						UIProduceRoot produce = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE);
						if(produce != null)
						{
							if(produce.m_cProduce.m_cPerformance.m_bOnPerforming)
								produce.m_cProduce.m_cPerformance.OnSkipPerform();
							else
								UI_Manager.Instance.OpenPreUI();
						}
						return;
					}
				case eUI_InstanceType.EUI_PRODUCE_JEWEL:
					{
						UIProduceRoot produce = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE_JEWEL);
						if(produce != null)
						{
							if(produce.m_cProduce.m_cPerformance.m_bOnPerforming)
								produce.m_cProduce.m_cPerformance.OnSkipPerform();
							else
								UI_Manager.Instance.OpenPreUI();
						}
						return;
					}
				case eUI_InstanceType.EUI_JEWEL:
					{
						UIJewelManage jewelManage = UI_Manager.Instance.GetUI_Script<UIJewelManage>(eUI_InstanceType.EUI_JEWEL);

						if(jewelManage != null)
							if(jewelManage.m_cEquippedJewels != null)
								if(jewelManage.m_cEquippedJewels.EQUIP_READY == true)
						{
							jewelManage.m_cEquippedJewels.FreeEquipProcess();
							return;
						}
					}break;
				case eUI_InstanceType.EUI_ORDEAL_SEA_WORLD:
					{
						UIOrdealSeaWorldUI orde_ocean = UI_Manager.Instance.GetUI_Script<UIOrdealSeaWorldUI>(eUI_InstanceType.EUI_ORDEAL_SEA_WORLD);
						if (orde_ocean != null)
						{
							if (orde_ocean.AutoSail)
								return;
						}

						if (orde_ocean != null && orde_ocean.m_cOrdealSeaWorldMap.m_bMovingShip == true)
							return;
					}break;
				}
				
				UI_Manager.Instance.OpenPreUI();
			}
			// 인게임 씬 인지 확인후 이전 일시정지 팝업으로 처리
			else if(Application.loadedLevelName == Common.Define.INGAME_SCENE_NAME || 
			        Application.loadedLevelName == Common.Define.BATTLETEMPLE_SCENE_NAME)
			{
				//대화 씬 스킵 처리
				if(ManagerBase<StageDialogManager>.getInstance().ON_DIALOG)
				{
					if(InGameLoader.m_cInGameMain != null)
						if(InGameLoader.m_cInGameMain.m_cDialog != null)
							InGameLoader.m_cInGameMain.m_cDialog.OnSkipStep();

					return;
				}
				InGameMain ingame = InGameLoader.m_cInGameMain as InGameMain;
				if (ingame != null && ingame.m_bMustSkillTutorial)
					return;


				//엔딩씬 스킵 처리
				if(InGameLoader.m_cInGameMain.IsGameOver())
				{
					if(InGameLoader.m_cInGameMain.m_cDamageInfo != null)
						if(InGameLoader.m_cInGameMain.m_cDamageInfo.IsOpen() == true)
					{
						InGameLoader.m_cInGameMain.m_cDamageInfo.OnClose(EmptyClass.EmptyObj);
						return;
					}

					if(InGameLoader.m_cInGameMain.m_cResultUI.IsOpenEnding())
					{
						m_popupExit = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN,
						                                                      "POPUP_ENDINGPOPUP_2BTN",
						                                                      true,
						                                                      string.Empty,
						                                                      false,
						                                                      true,
						                                                      true,
						                                                      "DEFAULT_MESSAGE",
						                                                      true);

						if(m_popupExit != null)
						{
							m_popupExit.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN,
							                       "DEFAULT_CANCEL",
							                       "DEFAULT_OK",
							                       null,
							                       null);
							m_popupExit.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN,
							                        ExitCancel,
							                        OnSkipEndingCutScene);
						}

						return;
					}

					//실패 보조 팁 팝업
					if(GlobalVariables.g_eGameMode == eGAMEMODE.NORMAL)
					{
						GameObject gameContainer = Common.Util.getFindChild(InGameLoader.m_cInGameMain.m_cResultUI.gameObject,"GameContainer", false);
						if(gameContainer != null)
						{
							GameObject failedAssistTipPopup = Common.Util.getFindChild(InGameLoader.m_cInGameMain.m_cResultUI.gameObject, "UIFailedAssistTip", false);
							if(failedAssistTipPopup != null)
								if(failedAssistTipPopup.activeSelf == true)
							{
								UIFailedAssistTip failedAssistTip = failedAssistTipPopup.GetComponent<UIFailedAssistTip>();
								if(failedAssistTip != null)
								{
									failedAssistTip.Close();
									return;
								}
							}
						}
					}
					else if(GlobalVariables.g_eGameMode == eGAMEMODE.WEEK_RAID)
					{
						GameObject gameContainer = Common.Util.getFindChild(InGameLoader.m_cInGameMain.m_cResultUI.gameObject, "GameContainer_WeekRaid", false);
						if(gameContainer != null)
						{
							GameObject failedAssistTipPopup = Common.Util.getFindChild(InGameLoader.m_cInGameMain.m_cResultUI.gameObject, "UIFailedAssistTip", false);
							if(failedAssistTipPopup != null)
								if(failedAssistTipPopup.activeSelf == true)
							{
								UIFailedAssistTip failedAssistTip = failedAssistTipPopup.GetComponent<UIFailedAssistTip>();
								if(failedAssistTip != null)
								{
									failedAssistTip.Close();
									return;
								}
							}
						}
					}

					InGameLoader.m_cInGameMain.m_cResultUI.GoBack();
					return;
				}
				else
				{
					if(InGameLoader.m_cInGameMain != null)
					{
						if(InGameLoader.m_cInGameMain.IsPauseAbleState() == false)
							return;

						if(GlobalVariables.g_bIsPause == false)
						{
							InGameLoader.m_cInGameMain.OnHomeBtn(EmptyClass.EmptyObj);
						}
						else
						{
							InGameLoader.m_cInGameMain.m_cPauseUI.OnContinue(EmptyClass.EmptyObj);
						}

					}

					return;
				}
			}

			//타이틀 씬에서 아무런 처리 하지 않도록
		}
	}

	void ExitOk (params object[] _args)
	{
		Application.Quit();
	}

	void ExitCancel (params object[] _args)
	{
		m_popupExit = null;
	}

	void OnSkipSenario(params object[] _arglist)
	{
		GameObject objSenarioScene = GameObject.Find("Scene_Senario_0001");

		if(objSenarioScene)
		{
			SenarioSceneScript SenrioScript = objSenarioScene.GetComponent<SenarioSceneScript>();
			if(SenrioScript != null)
				SenrioScript.OnUserTouchSkipButton();
		}
	}
	void OnSkipEndingCutScene(params object[] _arglist)
	{
		if (GlobalVariables.g_eCurrentStageDifficult == COMMONTYPE.eDifficultyOfStage.HARD)
		{
			EndingAce ace = GameObject.Find("StageEndingGroup_Senario_0002").GetComponent<EndingAce>();
			if (ace != null) { ace.skipScene(); }
		}
		else if (GlobalVariables.g_eCurrentStageDifficult == COMMONTYPE.eDifficultyOfStage.NORMAL)
		{
			EndingNormal normal = GameObject.Find("StageEndingGroup_Senario_0001").GetComponent<EndingNormal>();
			if (normal != null){normal.skipScene();}
		}
	}
}
