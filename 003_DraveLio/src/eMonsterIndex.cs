/// <summary>
/// Character codes of the monster-side avatars. The code gives AMA_F no number, so it keeps none.
/// </summary>
public enum eMonsterIndex
{
	AMA_F,
}
