using UnityEngine;

/// <summary>
/// Sent with FingerEnd and FingerCancel: the touch that ended.
/// </summary>
public class EndTouchInfo
{
	public Touch touch;
}
