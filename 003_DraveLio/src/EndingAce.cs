/// <summary>
/// The ace ending cutscene: skipScene ends it and goes back to the lobby, as the normal ending does.
/// </summary>
public class EndingAce : EndingNormal
{
}
