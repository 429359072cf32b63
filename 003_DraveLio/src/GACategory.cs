/// <summary>Event names and actions of the analytics logs.</summary>
public static class GACategory
{
	public static class Event
	{
		/// <summary>Stage play event; {0} is the stage UID.</summary>
		public const string STAGE_PLAY_ID = "STAGE_PLAY_{0}";
	}

	public static class Action
	{
		public const string ALLY_CharacterMercenaryUse = "ALLY_CharacterMercenaryUse";
		public const string BUFF_SelectUse = "BUFF_SelectUse";
	}
}
