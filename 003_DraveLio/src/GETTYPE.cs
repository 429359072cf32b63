/// <summary>
/// The lists requested at login, by their index in DefineBase.COMMAND_GETLIST.
/// </summary>
public enum GETTYPE
{
	GETTYPE_ACQUIREMENT = 0,
	GETTYPE_EVENT = 1,
	GETTYPE_COLLECTION = 2,
	GETTYPE_GUILD = 3,
}
