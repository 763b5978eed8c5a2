/*
 * Keeps the level's track lists behind a static instance that other scripts reach. Two seconds
 * after start it adds up the game tracks' lengths. On request it sets every listed track's
 * acceleration to act forward or backward.
 */
using UnityEngine;
using ZenFulcrum.Track;
using System.Collections.Generic;

public class TrackManager : MonoBehaviour 
{
	public static TrackManager instance;
	public List <Track> GameTracks;
	public List <Track> ExtraPlayerTracks;
	public float TotalTrackLength;
	public int CurTrack;
	public float curTrackPos;
	
	void Awake()
	{
		instance = this;
	}

	void Start () 
	{
		Invoke ("CalcTotalLength", 2);
	}

	void Update () 
	{

	}
		
	/// <summary>
	/// Each game track's length is added to the current total without resetting it first, so every
	/// call adds the lengths again.
	/// </summary>
	public void CalcTotalLength()
	{
		for(int i = 0; i < GameTracks.Count; i ++)
		{
			TotalTrackLength += GameTracks [i].Length;
		}
	}

	/// <summary>
	/// True sets both lists to Backward and false sets both to Forward, so the extra player tracks
	/// always match the game tracks.
	/// </summary>
	public void ChangeDirection(bool isReverse)
	{
		if(isReverse)
		{
			for(int i = 0; i < GameTracks.Count; i ++)
			{
				GameTracks [i].acceleration.direction = Track.SpeedAndForce.ActDirection.Backward;
			}

			for(int i = 0; i < ExtraPlayerTracks.Count; i ++)
			{
				ExtraPlayerTracks [i].acceleration.direction = Track.SpeedAndForce.ActDirection.Backward;
			}
		}

		else
		{
			for(int i = 0; i < GameTracks.Count; i ++)
			{
				GameTracks [i].acceleration.direction = Track.SpeedAndForce.ActDirection.Forward;
			}

			for(int i = 0; i < ExtraPlayerTracks.Count; i ++)
			{
				ExtraPlayerTracks [i].acceleration.direction = Track.SpeedAndForce.ActDirection.Forward;
			}
		}
	}

}
