// The host's tour "lobby": each lobby building and menu button pressed once through the game's own handler.
public static partial class Program
{
}
