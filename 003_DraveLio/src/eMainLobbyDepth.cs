/// <summary>
/// Sorting orders of the lobby characters: the touched character is drawn above the others.
/// </summary>
public enum eMainLobbyDepth : int
{
	MainCharacter,
	TouchCharacter,
}
