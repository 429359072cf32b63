/// <summary>
/// Builds an item either empty or copied from another ItemBase. A copy takes public fields and
/// properties by name through reflection, then a cloned path array and the option list.
/// </summary>
[System.Serializable]
public class NormalItemInfo : ItemBase
{
    public NormalItemInfo() : base()
    {

	}

	public NormalItemInfo(ItemBase _parent)
	{
		foreach(var item in _parent.GetType().GetFields())
		{
			GetType().GetField( item.Name).SetValue(this , item.GetValue(_parent));
		}

		foreach(var item in _parent.GetType().GetProperties())
		{
			GetType().GetProperty( item.Name).SetValue(this, item.GetValue(_parent, null), null);
		}

        setResPath(_parent.getResPathClone());
        setFixedOptionInfoList(_parent.getFixedOptionInfoList());
	}
}
