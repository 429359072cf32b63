/*
 * Reads a character record and a list of item codes from a dictionary. The character value becomes
 * a Character through PacketStructures, is wrapped in an InvenHeroInfo, and is registered with the
 * OtherHeroManager list manager under that wrapper's code. Each item string is parsed to an int
 * and stored as a TorraLorInt.
 */
using System.Collections.Generic;
using LitJson;
using App.StaticHolders;

using TORRALOR;

public class CharacterShape : StructureBase
{
	public Character character; 
	private List<TorraLorInt> items; 
	private int nItemCount; 
	public InvenHeroInfo m_cInvenHeroInfo; 
	public int m_nUID; 

	public CharacterShape()
	{
	}

	public override void Set(ref Dictionary<string, object> _dic)
	{
		m_nUID = 0;

		TorraLorInt obscuredVal = TorraLorIntHolder.Value;

		foreach (KeyValuePair<string, object> pair in _dic)
		{
			strKey = strValue = StringStore.Text;

			if (pair.Key == null || pair.Value == null)
				continue;

			strKey = pair.Key;
			strValue = pair.Value.ToString();

			if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
			{
				continue;
			}
			
			if (strKey == StringTable.Get(53517))
			{
				object objectChar = pair.Value;
				character = PacketStructures.getObjectType<Character>( ref objectChar );
				
				// If the conversion fails, nothing is wrapped or registered, and m_cInvenHeroInfo
				// keeps whatever it held before.
				if( character == null )
					continue;

				m_cInvenHeroInfo = new InvenHeroInfo();
				m_cInvenHeroInfo.SetCharacter( character );

				BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().setValue( m_cInvenHeroInfo.code, m_cInvenHeroInfo );
			}
			else if (strKey == StringTable.Get(49928))
			{
				object objectItems = pair.Value;
				List<string> itemList = PacketStructures.getObjectStringList( ref objectItems );
				
				if( itemList == null )
					continue;

				// The list is created on first use and is only appended to, so a second Set call
				// adds to the items already held.
				if( items == null )
					items = new List<TorraLorInt>();

				foreach (string item in itemList)
				{
					// Null entries are skipped. A non-numeric entry makes int.Parse throw.
					if (item == null)
						continue;
					obscuredVal = new TorraLorInt ();
					obscuredVal.set (int.Parse (item));
					items.Add (obscuredVal);
					obscuredVal = TorraLorIntHolder.Value;
				}
			}
		}
	}
}
