/*
 * Wraps a float that lives in CSecureVar storage behind the handle from ctsvar when
 * Settings.USE_SECURE_APP is on, and in m_fValue when it is off. Clone builds a new instance and
 * copies the value in through set.
 */
using GALSATO;

namespace TORRALOR
{
	public class TorraLorFloat : NMSS
	{
		private long m_handle;

		private float m_fValue;

		public TorraLorFloat()
		{
			if (Settings.USE_SECURE_APP)
			{
				this.m_handle = CSecureVar.ctsvar(6);
			}
		}

		object NMSS.Clone()
		{
			TorraLorFloat torraLorFloat = new TorraLorFloat();
			bool flag = torraLorFloat.set(this.get());
			return torraLorFloat;
		}

		~TorraLorFloat()
		{
			if (Settings.USE_SECURE_APP)
			{
				CSecureVar.rlsvar(this.m_handle);
			}
		}

		public float get()
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.getfvl(this.m_handle);
			}
			return this.m_fValue;
		}

		public bool set(float value)
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.setfvl(this.m_handle, value);
			}
			this.m_fValue = value;
			return true;
		}

		/// <summary>
		/// In plain mode add and sub always return true; in secure mode the result is whatever
		/// CSecureVar returns.
		/// </summary>
		public bool add(float value)
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.fvlad(this.m_handle, value);
			}
			this.m_fValue += value;
			return true;
		}

		public bool sub(float value)
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.fvlsu(this.m_handle, value);
			}
			this.m_fValue -= value;
			return true;
		}
	}
}
