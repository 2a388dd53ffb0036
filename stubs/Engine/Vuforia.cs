// Stand-in for the Vuforia AR SDK: an object tracker that the game starts and stops. It tracks
// nothing; the host example taps the flyer's objects.
namespace Vuforia
{
	public class Tracker
	{
		public bool IsActive { get; private set; }
		public bool Start() { IsActive = true; return true; }
		public void Stop() { IsActive = false; }
	}

	public class ObjectTracker : Tracker { }

	public class TrackerManager
	{
		public static readonly TrackerManager Instance = new TrackerManager();
		readonly ObjectTracker objectTracker = new ObjectTracker();
		public T GetTracker<T>() where T : Tracker { return objectTracker as T; }
	}
}
