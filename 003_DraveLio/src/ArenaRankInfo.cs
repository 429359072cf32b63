/*
 * Holds one arena ranking row: an account, its rank, whether it is the viewer's own, and either an
 * arena score or an honor entry, whichever constructor was used.
 */
using UnityEngine;

public class ArenaRankInfo
{
	public Account account;
	public ArenaScore arenaScore;
	public RankingHonor rankingHonor;
	public int rank;
	public bool isMyRank;

	public ArenaRankInfo( Account _account, ArenaScore _arenaScore, int _rank, bool _isMyRank )
	{
		account = _account;
		arenaScore = _arenaScore;
		rank = _rank;
		isMyRank = _isMyRank;
	}

	public ArenaRankInfo( Account _account, RankingHonor _rankingHonor, int _rank, bool _isMyRank )
	{
		account = _account;
		rankingHonor = _rankingHonor;
		rank = _rank;
		isMyRank = _isMyRank;
	}
}
