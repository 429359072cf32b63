/// <summary>
/// A world-boss screen that TCPRecver keeps by eWORLD_BOSS_CONTENTS and hands room messages to;
/// TCPRecver casts it back to the screen's own type.
/// </summary>
public interface IWorldBossContents
{
}
