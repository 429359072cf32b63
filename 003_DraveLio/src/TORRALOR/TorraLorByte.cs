/*
 * Wraps a byte that lives in CSecureVar storage behind the handle from ctsvar when
 * Settings.USE_SECURE_APP is on, and in m_handle itself when it is off. Every accessor checks the
 * setting on each call, and Clone copies the value into a new instance through set.
 */
using GALSATO;

namespace TORRALOR
{
	public class TorraLorByte : NMSS
	{
		private long m_handle;

		public TorraLorByte()
		{
			if (Settings.USE_SECURE_APP)
			{
				this.m_handle = CSecureVar.ctsvar(1);
			}
		}

		object NMSS.Clone()
		{
			TorraLorByte torraLorByte = new TorraLorByte();
			bool flag = torraLorByte.set(this.get());
			return torraLorByte;
		}

		~TorraLorByte()
		{
			if (Settings.USE_SECURE_APP)
			{
				CSecureVar.rlsvar(this.m_handle);
			}
		}

		public byte get()
		{
			if (Settings.USE_SECURE_APP)
			{
				return (byte)CSecureVar.getnvl(this.m_handle);
			}
			return (byte)this.m_handle;
		}

		public bool set(byte value)
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.setnvl(this.m_handle, (long)((ulong)value));
			}
			this.m_handle = (long)((ulong)value);
			return true;
		}

		public bool add(byte value)
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.nvlad(this.m_handle, value);
			}
			// The sum is kept in the 64-bit field, so 250 plus 10 stores 260, and get returns it
			// cast to byte as 4.
			this.m_handle += (long)((ulong)value);
			return true;
		}

		public bool sub(byte value)
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.nvlsu(this.m_handle, (long)((ulong)value));
			}
			this.m_handle -= (long)((ulong)value);
			return true;
		}
	}
}
