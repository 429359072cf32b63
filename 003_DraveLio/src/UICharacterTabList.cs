/*
 * Builds and keeps a scrollable list of character tab widgets, one per hero, pooled in a
 * dictionary keyed by the hero key cast to int. InitCharacterTab calls Init to hide and deselect
 * every pooled widget. It then picks the hero source: own heroes, another player's heroes, or
 * another player's heroes filtered by the team manager's shapes. For each hero that passes, it
 * reuses or creates a widget, sets its selection and shows it, then lays out the grid and resets
 * the scroll. The query and selection methods all scan the same dictionary and read or set each
 * widget's Selected flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICharacterTabList : MonoBehaviour
{
    public UIScrollView m_cScrollView;
    public UIGrid m_cGrid;

    /// <summary>
    /// Set to -1 in Awake. When positive, InitCharacterTab selects only the widget with this UID.
    /// GetSelectCharUID returns it when no widget is selected.
    /// </summary>
    [HideInInspector]
    public int m_nSelectCharacter;

    public GameObject m_gObjOriCharacter;

    /// <summary>
    /// Entries are never removed, only hidden by Init and reused, so each key keeps one widget
    /// across rebuilds.
    /// </summary>
    private Dictionary<int, UICharacter> m_dicCharacterList = new Dictionary<int, UICharacter>();
   
    public void Awake()
    {
        m_nSelectCharacter = -1;
    }

    public void Init()
    {
        // OnDestroy leaves this null, so it is recreated here before use.
        if ( null == m_dicCharacterList)
            m_dicCharacterList = new Dictionary<int, UICharacter>();

        // Hides every pooled widget, so only heroes that pass this rebuild's filters appear again.
        foreach ( KeyValuePair<int, UICharacter> chardata in m_dicCharacterList)
        {   
            chardata.Value.Selected = false;
            chardata.Value.gameObject.SetActive(false);
        }
    }

    public void InitCharacterTab( bool _bIsMy = true, bool _bIsGuildFormation = false)
    {
        Init();

        UITeamManage teamManage_Guild = null;
        CharacterShape charShape = null;
        Dictionary<long, InvenHeroInfo> dicHero = new Dictionary<long, InvenHeroInfo>();

        // Guild formation takes precedence over _bIsMy and always reads the other-hero list.
        if (_bIsGuildFormation == false)
        {
            // 출전 부대배치창 초기화
            dicHero = (_bIsMy) ? BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getList()
                : BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().getList();
        }
        else if (_bIsGuildFormation == true)
        {
            //길드전에 나가는 캐릭 확인
            dicHero = BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().getList();
            teamManage_Guild = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
        }

        // Returning here skips the grid layout, and widgets hidden by Init stay hidden.
        if (dicHero == null || m_gObjOriCharacter == null)
            return;

        // Cleared only after a hero passes every filter. If the first hero is skipped by the class
        // check, the second hero shown becomes the default selection.
        bool bIsFirst = true;
        GameObject gObjCharacter = null;
        UICharacter cUICharacter = null;

        Dictionary<long, InvenHeroInfo>.Enumerator it = dicHero.GetEnumerator();
        while ( it.MoveNext())
        {
            //// 근위대 조건에 갖지 못하는 clsss는 배제
            if(_bIsMy == true )
            if ( PerformMeetHandler.HasObtainedClass((COMMONTYPE.eCLASS)it.Current.Value.code) == false)
                continue;

            if (_bIsGuildFormation == true)
            {
                charShape = null;
                // Linear search for a shape whose m_nUID equals the hero code. A hero with no
                // match, or whose match has a UID of zero or less, is skipped.
                Dictionary<int, CharacterShape>.Enumerator Itor = teamManage_Guild.m_dicOtherCharShapeList.GetEnumerator();
                while (Itor.MoveNext())
                {
                    if (Itor.Current.Value.m_nUID == it.Current.Value.code)
                    {
                        charShape = Itor.Current.Value;
                        break;
                    }
                }

                if (charShape == null)
                    continue;

                if (charShape.m_nUID <= 0)
                    continue;
            }

         
            if (m_dicCharacterList.ContainsKey((int)it.Current.Key) == false)
            {
                // New widgets are parented under the grid with unit scale and zero position, so
                // Reposition can place them.
                gObjCharacter = Instantiate(m_gObjOriCharacter) as GameObject;
                gObjCharacter.transform.parent = m_cGrid.transform;
                gObjCharacter.transform.localScale = Vector3.one;
                gObjCharacter.transform.localPosition = Vector3.zero;

                cUICharacter = gObjCharacter.GetComponent<UICharacter>();
            }
            else
                cUICharacter = m_dicCharacterList[(int)it.Current.Key];

            if (cUICharacter == null)
                continue;

            cUICharacter.gameObject.name = string.Format("Character({0})", it.Current.Key);
            cUICharacter.CharUID = (int)it.Current.Key;
            cUICharacter.Selected = false;

            // Example: after Awake the value is -1, so the first shown hero is selected. If it is
            // 1005, only UID 1005 is selected, and none is selected if that hero is not listed.
            if ( m_nSelectCharacter > 0)
            {
                if ( cUICharacter.CharUID == m_nSelectCharacter)
                    cUICharacter.Selected = true;
            }
            else
                cUICharacter.Selected = bIsFirst;

            HeroInfo cHero = it.Current.Value.getHeroInfo();

            // SetCharacterInfo runs only when getHeroInfo returns non-null.
            if ( cHero != null)
                cUICharacter.SetCharacterInfo(it.Current.Value);

            // Only newly created widgets are registered, and CharUID equals the int key.
            if ( m_dicCharacterList.ContainsKey((int)it.Current.Key) == false)
                m_dicCharacterList.Add(cUICharacter.CharUID, cUICharacter);

            bIsFirst = false;

            cUICharacter.gameObject.SetActive(true);
        }

        // Runs after all widgets are activated, so the layout includes every shown widget.
        m_cGrid.Reposition();
        m_cScrollView.ResetPosition();
    }

    /// <summary>
    /// Returns the first selected widget in enumeration order, or null if none is selected.
    /// </summary>
    public UICharacter GetSelectChar()
    {
        Dictionary<int, UICharacter>.Enumerator it = m_dicCharacterList.GetEnumerator();
        while ( it.MoveNext())
        {
            if (it.Current.Value.Selected)
                return  it.Current.Value;
        }
        return null;
    }
    
    /// <summary>
    /// Equivalent to a key lookup, and it can return hidden pooled widgets.
    /// </summary>
    public UICharacter GetChar(int _nCode)
    {
        Dictionary<int, UICharacter>.Enumerator it = m_dicCharacterList.GetEnumerator();
        while (it.MoveNext())
        {
            if (it.Current.Key == _nCode)
                return it.Current.Value;
        }

        return null;
    }

    /// <summary>
    /// Returns the key of the first selected widget, or falls back to m_nSelectCharacter.
    /// </summary>
    public int GetSelectCharUID()
    {
        Dictionary<int, UICharacter>.Enumerator it = m_dicCharacterList.GetEnumerator();
        while (it.MoveNext())
        {
            if (it.Current.Value.Selected)
                return it.Current.Key;
        }

        //예외처리. 
        //강제일경우 선택이 풀렸을 경우선택인 캐릭터를 선택해준다.
        return m_nSelectCharacter;
    }

    /// <summary>
    /// Exclusive selection: an unknown UID deselects every widget, hidden ones included.
    /// </summary>
    public void SelectChar(int _nCharUID)
    {
        Dictionary<int,UICharacter>.Enumerator it = m_dicCharacterList.GetEnumerator();
        while ( it.MoveNext())
        {
            UICharacter cChar = it.Current.Value;

            if (it.Current.Key == _nCharUID)
                cChar.Selected = true;
            else
                cChar.Selected = false;            
        }
    }

    /// <summary>
    /// Returns the live pool, including hidden widgets, so changes made by callers affect this
    /// list.
    /// </summary>
    public Dictionary<int, UICharacter> GetCharacters()
    {
        return m_dicCharacterList;
    }

    /// <summary>
    /// Re-lays out the existing widgets without rebuilding them.
    /// </summary>
    public void RefreshCharacterList()
    {
        if (m_gObjOriCharacter == null)
            return;

        m_cGrid.Reposition();
        m_cScrollView.ResetPosition();
    }
    /// <summary>
    /// UIEDITOR_HERO_UPGRADE UI를 들어갈 경우 설럭되있는것만 스프레트를 띄우기 위함 
    /// </summary>
    public void ActiveSelected( bool _bActive)
    {
        Dictionary<int, UICharacter>.Enumerator it = m_dicCharacterList.GetEnumerator();
        while ( it.MoveNext())
        {
            // True shows the marker only on selected widgets and leaves the others unchanged;
            // false hides the marker on all of them.
            if ( _bActive)
            {
                if ( it.Current.Value.Selected)
                    it.Current.Value.m_sprSelected.gameObject.SetActive(true);
            }
            else
                it.Current.Value.m_sprSelected.gameObject.SetActive(false);
        }
    }

    public void OnDestroy()
    {
        Common.Util.Del<UIScrollView>(ref m_cScrollView);
        Common.Util.Del<UIGrid>(ref m_cGrid);

        Common.Util.Del<GameObject>(ref m_gObjOriCharacter);
        // Cleared and nulled; Init's null check recreates the dictionary.
        m_dicCharacterList.Clear();
        m_dicCharacterList = null;

    }
}
