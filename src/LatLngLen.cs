/// <summary>
/// Length in metres of one degree of latitude and of longitude at a given latitude.
/// </summary>
public class LatLngLen
{
	public double latlen;
	public double lnglen;
}
