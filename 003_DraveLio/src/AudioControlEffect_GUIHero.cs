/// <summary>
/// Effect sound keys of the hero screens.
/// </summary>
public static class AudioControlEffect_GUIHero
{
	public static class eSOUND_KEY
	{
		public const string HERO_HOUSE_SELECT = "UI_Button_Select_1";
	}
}
