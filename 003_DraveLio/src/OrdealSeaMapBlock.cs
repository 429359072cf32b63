/*
 * Puts a texture on one sea-map block's mesh. A null or empty key clears the material's main
 * texture; any other key is resolved to a texture path and loaded from the UI contents asset
 * bundle.
 */
using UnityEngine;
using Common;

public class OrdealSeaMapBlock : MonoBehaviour 
{
	private MeshRenderer m_cMeshRenderer = null;

	[HideInInspector]
	public int m_nMapBlockNum = -1;
	
	private void Awake()
	{
		// The renderer is cached here, and SetTextrue uses it without a null check, so Awake must
		// run before any SetTextrue call.
		if(ReferenceEquals(m_cMeshRenderer, null))
			m_cMeshRenderer = GetComponent<MeshRenderer>();
	}
	
	public void SetTextrue(string _strResKey)
	{
		if(_strResKey == null || _strResKey.Length <= 0)
		{
			if(!ReferenceEquals(m_cMeshRenderer.material.mainTexture, null))
				m_cMeshRenderer.material.mainTexture = null;

			return;
		}

		string strResourcePath = string.Format("{0}",MultiTypeBaseListManager<ResourceManager>.getInstance().getValueTexturePath(_strResKey));

		m_cMeshRenderer.material.mainTexture = Util.getObject<Texture>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, strResourcePath);
	}
}
