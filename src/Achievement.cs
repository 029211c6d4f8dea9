/// <summary>
/// Holds one achievement's title, description, id and float progress, plus an incremental flag and
/// a step count set by the constructors.
/// </summary>
public class Achievement
{
	public Achievement(string title, string description, string id, float progress)
	{
		this.title = title;
		this.description = description;
		this.id = id;
		this.progress = progress;
		this.isIncremental = false;
		this.maxSteps = 1;
	}

	/// <summary>
	/// Same as the four-argument constructor, except maxSteps comes from the caller instead of
	/// being fixed at 1.
	/// </summary>
	public Achievement(string title, string description, string id, float progress, int maxSteps)
	{
		this.title = title;
		this.description = description;
		this.id = id;
		this.progress = progress;
		this.isIncremental = false;
		this.maxSteps = maxSteps;
	}

	public string title
	{
		get;
		set;
	}

	public string description
	{
		get;
		set;
	}

	public string id
	{
		get;
		set;
	}

	public float progress
	{
		get;
		set;
	}

	public bool isIncremental
	{
		get;
		set;
	}

	public int maxSteps
	{
		get;
		set;
	}
}
