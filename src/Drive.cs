/// <summary>
/// A drive where an order is picked up, as the server lists them.
/// </summary>
public class Drive
{
	public int id;
	public double lat;
	public double lng;
	public string drive_name;

	/// <summary>
	/// The dropdown shows this text, and the form finds the drive back by comparing it with drive_name.
	/// </summary>
	public override string ToString()
	{
		return drive_name;
	}
}
