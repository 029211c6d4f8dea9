/// <summary>
/// Holds one device's names with its 2D and 3D scores; ScoreGraphics is their sum, e.g. 40 and 60
/// give 100.
/// </summary>
public class DeviceData
{
	public int Score3D;
	public int Score2D;
	public string FullName = string.Empty;
	public string FactoryName = string.Empty;

	public int ScoreGraphics
	{
		get
		{
			return this.Score2D + this.Score3D;
		}
	}

	public DeviceData(string FullName, string FactoryName, int Score2D, int Score3D)
	{
		this.FullName = FullName;
		this.FactoryName = FactoryName;
		this.Score2D = Score2D;
		this.Score3D = Score3D;
	}
}
