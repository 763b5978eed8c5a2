/*
 * Switches a junction. Enabling a side makes that branch the entry track's next track and links it
 * back to the entry. It also turns that branch's mesh collider on and the other branch's collider
 * off. Start applies the DefaultLeft side.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenFulcrum.Track;

public class TurnTrigger : MonoBehaviour 
{
	public Track EntryTrack;
	public Track LeftTrack;
	public Track RightTrack;
	public bool DefaultLeft;
	public Track extraLeftTrack;
	public Track ExtraRightTrack;

	void Start () 
	{
		if(DefaultLeft)
		{
			EnableLeft ();
		}
		else
		{
			EnableRight ();
		}
	}

	void Update () 
	{
		
	}

	void OnTriggerStay(Collider other)
	{
	}

	public void EnableLeft()
	{
		Debug.Log ("EnableLeft");
		LeftTrack.GetComponent<MeshCollider> ().enabled = true;
		RightTrack.GetComponent<MeshCollider> ().enabled = false;
		EntryTrack.NextTrack = LeftTrack;
		LeftTrack.PrevTrack = EntryTrack;

		// When extraLeftTrack is assigned, the extra pair switches along with the main pair.
		if(extraLeftTrack)
		{
			extraLeftTrack.GetComponent<MeshCollider> ().enabled = true;
			ExtraRightTrack.GetComponent<MeshCollider> ().enabled = false;
		}
	}

	public void EnableRight()
	{
		Debug.Log ("EnableRight");
		LeftTrack.GetComponent<MeshCollider> ().enabled = false;
		RightTrack.GetComponent<MeshCollider> ().enabled = true;
		EntryTrack.NextTrack = RightTrack;
		RightTrack.PrevTrack = EntryTrack;

		if(extraLeftTrack)
		{
			extraLeftTrack.GetComponent<MeshCollider> ().enabled = false;
			ExtraRightTrack.GetComponent<MeshCollider> ().enabled = true;
		}
	}
}
