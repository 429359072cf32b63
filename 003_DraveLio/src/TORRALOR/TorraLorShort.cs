using GALSATO;

namespace TORRALOR
{
	/// <summary>
	/// Same scheme as TorraLorByte for short values. The setting must stay the same for the
	/// object's lifetime, since the finalizer releases m_handle only when it is on.
	/// </summary>
	public class TorraLorShort : NMSS
	{
		private long m_handle;

		public TorraLorShort()
		{
			if (Settings.USE_SECURE_APP)
			{
				this.m_handle = CSecureVar.ctsvar(2);
			}
		}

		object NMSS.Clone()
		{
			TorraLorShort torraLorShort = new TorraLorShort();
			bool flag = torraLorShort.set(this.get());
			return torraLorShort;
		}

		~TorraLorShort()
		{
			if (Settings.USE_SECURE_APP)
			{
				CSecureVar.rlsvar(this.m_handle);
			}
		}

		public short get()
		{
			if (Settings.USE_SECURE_APP)
			{
				return (short)CSecureVar.getnvl(this.m_handle);
			}
			return (short)this.m_handle;
		}

		public bool set(short value)
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.setnvl(this.m_handle, (long)value);
			}
			this.m_handle = (long)value;
			return true;
		}

		public bool add(short value)
		{
			if (Settings.USE_SECURE_APP)
			{
				return CSecureVar.nvlad(this.m_handle, (long)value);
			}
			// The plain sum is kept in a long, so 32767 plus 1 reads back as -32768.
			this.m_handle += (long)value;
			return true;
		}

		public bool sub(short value)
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
