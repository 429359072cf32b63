/// <summary>
/// The training stage loads; the value is the number of load tasks the scene manager waits for.
/// </summary>
public enum TrainingMobType : int
{
	TrainingMob_Normal = 1,
}
