/*
 * Treats the child carts as one train and passes the brake, stop, reset and stabilize commands to
 * each cart. Each frame it reports the distance travelled to the game manager, but only once the
 * track manager's total length is nonzero. That distance comes from the first cart's track index
 * and position.
 */
using UnityEngine;
using ZenFulcrum.Track;
using UnityEngine.UI;
using System;

public class TrainController : MonoBehaviour 
{
	[HideInInspector]
	public TrackCart FirstCart;
	[HideInInspector]
	public float Accel;
	public TrackCart[] AllCarts;
	public Text ProgressText;
	public bool Braking;
	public static bool mouseOverUI=false;
	private float FinishedTracksLength;

	void Awake () 
	{
		// At least one child cart is required, because index 0 becomes the lead cart.
		AllCarts=GetComponentsInChildren<TrackCart> ();
		FirstCart = AllCarts [0];

		for(int i = 0; i < AllCarts.Length; i ++ )
		{
			AllCarts [i].TrainCont=this;
		}
	}

	public void Brake(bool down)
	{
		Braking = down;

		// Releasing the brake restarts every cart; pressing it only sets the flag that Update acts
		// on.
		if(!Braking)
		{
			for(int i = 0; i < AllCarts.Length; i ++ )
			{
				AllCarts [i].MoveNow ();
			}
		}
	}

	public float Progress() //Calculates the distance travelled
	{
		FinishedTracksLength = 0;

		int curTrackIndex = FirstCart.CurrentTrack.TrackIndex;

		// Track indices count from one here, and -1 or -2 give zero. For index 3, tracks 0 and 1
		// add their full lengths and track 2 adds its length times CurPos.
		if (curTrackIndex != -1 && curTrackIndex != -2) 
		{
			for (int i = 0; i < (curTrackIndex - 1); i++) 
			{
				FinishedTracksLength += TrackManager.instance.GameTracks [i].Length;
			}

			FinishedTracksLength += TrackManager.instance.GameTracks [curTrackIndex - 1].Length * FirstCart.CurPos;
		}
			
		return FinishedTracksLength;
	}

	void Update () 
	{
		if(TrackManager.instance.TotalTrackLength!=0)
		{
			GameManager.instance.DistanceTravelled=(int)Progress();
		}

		if(Braking)
		{
			// While braking, acceleration eases 5% of the way toward zero each frame.
			Accel=Mathf.Lerp(Accel, 0, 0.05f);

			for(int i = 0; i < AllCarts.Length; i ++ )
			{
				AllCarts [i].ApplyBrakes (2);
			}
		}
	}
		
	public void StopTrain()
	{
		for(int i = 0; i < AllCarts.Length; i ++ )
		{
			AllCarts [i].HardSTop ();
		}
	}

	public void ResetTrain()
	{
		for(int i = 0; i < AllCarts.Length; i ++ )
		{
			AllCarts [i].ResetCart ();
		}
	}

	public void StabilizeTrain()
	{
		for(int i = 0; i < AllCarts.Length; i ++ )
		{
			AllCarts [i].Stabilize ();
		}
	}
}
