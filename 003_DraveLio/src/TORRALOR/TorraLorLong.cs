/*
 * Wraps a long that lives in CSecureVar storage behind the handle from ctsvar when
 * Settings.USE_SECURE_APP is on, and in m_handle itself when it is off. Clone builds a new
 * instance, which asks for its own handle, and copies the value in through set.
 */
using GALSATO;

namespace TORRALOR
{
	public class TorraLorLong : NMSS
	{
		private long m_handle;

		public TorraLorLong()
		{
			if (Settings.USE_SECURE_APP)
			{
				this.m_handle = CSecureVar.ctsvar(5);
			}
		}

		object NMSS.Clone()
		{
			TorraLorLong torraLorLong = new TorraLorLong();
			bool flag = torraLorLong.set(this.get());
			return torraLorLong;
		}

		~TorraLorLong()
		{
			if (Settings.USE_SECURE_APP)
			{
				CSecureVar.rlsvar(this.m_handle);
			}
		}

		public long get()
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.getnvl(this.m_handle);
			}
			// No cast is applied, so plain mode keeps the full 64-bit range.
			return this.m_handle;
		}

		public bool set(long value)
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.setnvl(this.m_handle, value);
			}
			this.m_handle = value;
			return true;
		}

		public bool add(long value)
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.nvlad(this.m_handle, value);
			}
			this.m_handle += value;
			return true;
		}

		public bool sub(long value)
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.nvlsu(this.m_handle, value);
			}
			this.m_handle -= value;
			return true;
		}
	}
}
