/// <summary>
/// A GPS position in degrees.
/// </summary>
public class Coordinate
{
	public double lat;
	public double lng;

	/// <summary>
	/// Unity reports 0,0 until the device has a fix, so that position counts as no position.
	/// </summary>
	public bool IsValid()
	{
		return lat != 0 || lng != 0;
	}

	/// <summary>
	/// "lat=…&amp;lng=…" for the server's URLs, with a decimal point whatever the device's language.
	/// </summary>
	public string ToQuery()
	{
		return "lat=" + lat.ToString(System.Globalization.CultureInfo.InvariantCulture) + "&lng=" + lng.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}
}
