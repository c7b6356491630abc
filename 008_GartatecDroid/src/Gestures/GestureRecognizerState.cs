namespace Gartatec.Droid.Gestures
{
	// enum to track what the gesture recognizer is doing
	public enum GestureRecognizerState
	{
		/// <summary>
		/// Initial state, before a recognizer has begun or failed.
		/// </summary>
		Possible,
		Began,
		Changed,
		Ended,
		Cancelled,
		Failed
	}
}
