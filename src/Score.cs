/// <summary>
/// One leaderboard entry: its board, a SocialFriend, the score and the rank.
/// </summary>
public class Score
{
	/// <summary>
	/// The parameterless form leaves all four properties null or 0.
	/// </summary>
	public Score()
	{
	}

	public Score(Leaderboard leaderBoard, SocialFriend friend, long score, long rank)
	{
		this.leaderBoard = leaderBoard;
		this.friend = friend;
		this.score = score;
		this.rank = rank;
	}

	public Leaderboard leaderBoard
	{
		get;
		set;
	}

	public SocialFriend friend
	{
		get;
		set;
	}

	public long score
	{
		get;
		set;
	}

	public long rank
	{
		get;
		set;
	}
}
