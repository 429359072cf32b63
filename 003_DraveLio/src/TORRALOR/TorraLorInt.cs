/*
 * Wraps an int that lives in CSecureVar storage behind the handle from ctsvar when
 * Settings.USE_SECURE_APP is on, and in m_handle itself when it is off. Clone builds a new
 * instance and copies the value in through set.
 */
using GALSATO;

namespace TORRALOR
{
	public class TorraLorInt : NMSS
	{
		private long m_handle;

		public TorraLorInt()
		{
			if (Settings.USE_SECURE_APP)
			{
				this.m_handle = CSecureVar.ctsvar(3);
			}
		}

		object NMSS.Clone()
		{
			TorraLorInt torraLorInt = new TorraLorInt();
			bool flag = torraLorInt.set(this.get());
			return torraLorInt;
		}

		~TorraLorInt()
		{
			if (Settings.USE_SECURE_APP)
			{
				CSecureVar.rlsvar(this.m_handle);
			}
		}

		public int get()
		{
			if (Settings.USE_SECURE_APP)
			{
				return (int)CSecureVar.getnvl(this.m_handle);
			}
			return (int)this.m_handle;
		}

		public bool set(int value)
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.setnvl(this.m_handle, (long)value);
			}
			this.m_handle = (long)value;
			return true;
		}

		public bool add(int value)
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.nvlad(this.m_handle, (long)value);
			}
			// Adds in the 64-bit field and get casts back to int, so 2147483647 plus 1 is stored
			// as 2147483648 and read as -2147483648.
			this.m_handle += (long)value;
			return true;
		}

		public bool sub(int value)
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.nvlsu(this.m_handle, (long)value);
			}
			this.m_handle -= (long)value;
			return true;
		}
	}
}
