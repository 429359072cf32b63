/// <summary>
/// Loads the helper icon UI only when a helper info record exists, and hands its UIHelperIcon
/// component to the in-game main object. Otherwise it loads nothing.
/// </summary>
public class InGameHelperButtonAttachDummy : InGameAttachUIParent
{
	public override void LoadPrefab()
	{
		if (BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().m_cHerlperInfo != null)
		{
			m_strPrefabPath = "NGUI/UI/In_Game/" + "UI_HelperIcon";
			base.LoadPrefab();
			if (m_gObjPrefab != null)
			{
				InGameLoader.m_cInGameMain.m_cHelperIcon = m_gObjPrefab.GetComponent<UIHelperIcon>();
			}
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
