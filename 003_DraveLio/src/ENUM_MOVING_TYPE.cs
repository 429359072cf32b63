/// <summary>
/// 상태패턴용 - ActorBase 머릿속에 이상태를 가지고 있다.
/// </summary>
public enum ENUM_MOVING_TYPE
{
	/// <summary>
	/// NONE is -1, so STAY is 0 and is the default for a new field of this type.
	/// </summary>
	NONE = -1,
	STAY,
	CRITICAL,
	BACK_JUMP_SKILL,
	RISING,
	RISINGRESET,
}
