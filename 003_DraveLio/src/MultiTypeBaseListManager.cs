using System.Collections;

/// <summary>
/// Singleton holding several tables of different types in m_pData, one per index; C must be the
/// deriving class itself. The deriving class's constructor runs init.
/// </summary>
public class MultiTypeBaseListManager<C> where C : new()
{
	protected ArrayList m_pData;

	static C m_pInstance;

	static readonly object INSTANCE_LOCK = new object();

	public static C getInstance()
	{
		if (m_pInstance == null)
		{
			lock (INSTANCE_LOCK)
			{
				if (m_pInstance == null)
				{
					m_pInstance = new C();
				}
			}
		}
		return m_pInstance;
	}

	public static C Instance
	{
		get { return getInstance(); }
	}

	public virtual bool init()
	{
		m_pData = new ArrayList();
		return true;
	}

	/// <summary>
	/// Empties every table (they are built again empty).
	/// </summary>
	public virtual void clearValues()
	{
		init();
	}
}
