/// <summary>Log texts shared by the game framework checks.</summary>
public static class GSFConfig
{
	public static string m_strCheckLogMessageComponentNull = "Component is null.";
}
