/*
 * Holds a leaderboard's id, title and the list of Score entries, stored as passed in.
 */
using System.Collections.Generic;

public class Leaderboard
{
	public Leaderboard(string id, string title, List<Score> scores)
	{
		this.id = id;
		this.title = title;
		this.scores = scores;
	}

	public string id
	{
		get;
		set;
	}

	public string title
	{
		get;
		set;
	}

	public List<Score> scores
	{
		get;
		set;
	}
}
