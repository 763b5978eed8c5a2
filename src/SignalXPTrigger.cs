using UnityEngine;

/// <summary>
/// The XP trigger in front of a signal; TrainEngine scores the pass by MySignal.
/// </summary>
public class SignalXPTrigger : MonoBehaviour 
{
	public TrackSignal MySignal;
}
