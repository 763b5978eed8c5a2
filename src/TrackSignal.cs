using UnityEngine;

/// <summary>
/// A track signal; SignalOn means it is on (red) and must not be passed.
/// </summary>
public class TrackSignal : MonoBehaviour 
{
	public bool SignalOn;
}
