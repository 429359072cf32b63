/// <summary>
/// The achievement packets under the names AchievementManager uses. They are the packets
/// PacketAchievement sends and handles: the list, the count increase (code and list of counts),
/// the reward (achievement UID) and the completion (achievement UID, echoed back on success).
/// </summary>
public static class PacketNames
{
	public const string RESP_ACHIEVE_LIST = Achieve.PACKET_ACHIEVE_LIST;
	public const string RESP_ACHIEVE_POST_COUNT_LIST = Achieve.PACKET_ACHIEVE_INCREASE;
	public const string RESP_ACHIEVE_REWARD = Achieve.PACKET_ACHIEVE_REWARD;
	public const string RESP_ACHIEVE_INIT = Achieve.PACKET_ACHIEVE_COMPLETE;
}
