// Stand-in for the Unity engine (UnityEngine.dll): the device's input. No touch, key or sensor ever arrives:
// the player's taps reach EZGUI controls through their own input entry (see stubs/Plugins/EZGUI).
namespace UnityEngine
{
	public enum KeyCode { Escape = 27, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }
	public enum TouchPhase { Began, Ended }
	public enum IMECompositionMode { On }
	public enum TouchScreenKeyboardType { NumberPad }
	public enum LocationServiceStatus { Stopped, Initializing, Failed }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public struct LocationInfo
	{
		public float latitude { get; set; }
		public float longitude { get; set; }
	}

	public class LocationService
	{
		public bool isEnabledByUser { get { return false; } }
		public LocationServiceStatus status { get; private set; }
		public LocationInfo lastData { get; private set; }
		public void Start() { status = LocationServiceStatus.Failed; }
		public void Stop() { status = LocationServiceStatus.Stopped; }
	}

	public class Gyroscope
	{
		public bool enabled { get; set; }
		public Quaternion attitude { get { return Quaternion.identity; } }
		public Vector3 rotationRate { get { return Vector3.zero; } }
		public Vector3 userAcceleration { get { return Vector3.zero; } }
	}

	public class Compass
	{
		public bool enabled { get; set; }
		public float magneticHeading { get { return 0f; } }
	}

	public static class Input
	{
		public static readonly LocationService location = new LocationService();
		public static readonly Gyroscope gyro = new Gyroscope();
		public static readonly Compass compass = new Compass();
		public static Touch[] touches { get { return new Touch[0]; } }
		public static int touchCount { get { return 0; } }
		public static bool multiTouchEnabled { get; set; }
		public static IMECompositionMode imeCompositionMode { get; set; }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
	}
}
