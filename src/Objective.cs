/// <summary>
/// One place to hunt: its number is the index of its piece button.
/// </summary>
[System.Serializable]
public class Objective
{
	public Coordinate coordinate;
	public int number;
	public bool found;
}
