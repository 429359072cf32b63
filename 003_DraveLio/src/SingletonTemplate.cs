using UnityEngine;

/// <summary>
/// MonoBehaviour singleton: Instance returns the live component of type T, finding one in the scene
/// or creating its own GameObject (kept across scene loads) when there is none. A subclass may set
/// m_pInstance and m_gObj itself in Awake.
/// </summary>
public class SingletonTemplate<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T m_pInstance;

	protected GameObject m_gObj;

	public static T Instance
	{
		get
		{
			if (m_pInstance == null)
			{
				m_pInstance = (T)FindObjectOfType(typeof(T));
				if (m_pInstance == null)
				{
					GameObject gObj = new GameObject(typeof(T).Name);
					m_pInstance = gObj.AddComponent<T>();
					DontDestroyOnLoad(gObj);
				}
			}
			return m_pInstance;
		}
	}

	public virtual void OnDestroy()
	{
		if ((object)m_pInstance == (object)this)
		{
			m_pInstance = null;
		}
	}
}
