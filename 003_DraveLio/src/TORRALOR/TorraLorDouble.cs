/*
 * Wraps a double that lives in CSecureVar storage behind the handle from ctsvar when
 * Settings.USE_SECURE_APP is on. When the setting is off, the double is kept in the separate
 * m_dValue and m_handle stays 0 and unused. Clone makes a new instance, which gets its own handle
 * in its constructor, and copies the value in through set.
 */
using GALSATO;

namespace TORRALOR
{
	public class TorraLorDouble : NMSS
	{
		private long m_handle;

		private double m_dValue;

		public TorraLorDouble()
		{
			if (Settings.USE_SECURE_APP)
			{
				this.m_handle = CSecureVar.ctsvar(7);
			}
		}

		object NMSS.Clone()
		{
			TorraLorDouble torraLorDouble = new TorraLorDouble();
			bool flag = torraLorDouble.set(this.get());
			return torraLorDouble;
		}

		~TorraLorDouble()
		{
			if (Settings.USE_SECURE_APP)
			{
				CSecureVar.rlsvar(this.m_handle);
			}
		}

		public double get()
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.getdvl(this.m_handle);
			}
			return this.m_dValue;
		}

		public bool set(double value)
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.setdvl(this.m_handle, value);
			}
			this.m_dValue = value;
			return true;
		}

		public bool add(double value)
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.dvlad(this.m_handle, value);
			}
			this.m_dValue += value;
			return true;
		}

		public bool sub(double value)
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.dvlsu(this.m_handle, value);
			}
			this.m_dValue -= value;
			return true;
		}
	}
}
