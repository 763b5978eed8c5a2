// Small working replacement of the ZenFulcrum track asset as this game changed it (TrackIndex,
// NextTrack and PrevTrack links, the cart's TrainCont), not the asset: each track runs straight
// from its position along its forward axis, and carts really move along the linked tracks.
using UnityEngine;

namespace ZenFulcrum.Track
{
	public class Track : MonoBehaviour
	{
		public float Length;
		/// <summary>1-based place in TrackManager.GameTracks; -1 and -2 are tracks outside them.</summary>
		public int TrackIndex;
		public Track NextTrack;
		public Track PrevTrack;
		public SpeedAndForce acceleration = new SpeedAndForce();

		public class SpeedAndForce
		{
			public enum ActDirection { Forward, Backward }
			public ActDirection direction;
		}

		internal Vector3 PointAt(float pos) => transform.position + transform.rotation * Vector3.forward * (Length * pos);
	}

	public class TrackCart : MonoBehaviour
	{
		public TrainController TrainCont;
		public Track CurrentTrack;
		/// <summary>0..1 along CurrentTrack.</summary>
		public float CurPos;
		/// <summary>Units per second along the track; below zero it goes backward.</summary>
		public float Speed;
		bool held;
		Track startTrack;
		float startPos;

		void Start()
		{
			startTrack = CurrentTrack;
			startPos = CurPos;
		}

		/// <summary>
		/// Gains speed from the train's Accel in the track's direction unless braked or stopped, and
		/// passes on to the linked track at either end; at an end with nothing linked it stops.
		/// </summary>
		void Update()
		{
			if (!held && TrainCont)
				Speed += TrainCont.Accel * Time.deltaTime * (CurrentTrack.acceleration.direction == Track.SpeedAndForce.ActDirection.Forward ? 1 : -1);
			CurPos += Speed * Time.deltaTime / CurrentTrack.Length;
			while (CurPos > 1 && CurrentTrack.NextTrack)
			{
				CurPos = (CurPos - 1) * CurrentTrack.Length / CurrentTrack.NextTrack.Length;
				CurrentTrack = CurrentTrack.NextTrack;
			}
			while (CurPos < 0 && CurrentTrack.PrevTrack)
			{
				CurPos = 1 + CurPos * CurrentTrack.Length / CurrentTrack.PrevTrack.Length;
				CurrentTrack = CurrentTrack.PrevTrack;
			}
			if (CurPos > 1 || CurPos < 0)
			{
				CurPos = Mathf.Clamp(CurPos, 0, 1);
				Speed = 0;
			}
			transform.position = CurrentTrack.PointAt(CurPos);
		}

		public void ApplyBrakes(float strength)
		{
			held = true;
			Speed = Mathf.Lerp(Speed, 0, strength * Time.deltaTime);
		}

		public void HardSTop()
		{
			held = true;
			Speed = 0;
		}

		public void MoveNow()
		{
			held = false;
		}

		public void ResetCart()
		{
			CurrentTrack = startTrack;
			CurPos = startPos;
			Speed = 0;
			transform.position = CurrentTrack.PointAt(CurPos);
		}

		/// <summary>Sets the cart upright along its track.</summary>
		public void Stabilize()
		{
			transform.rotation = CurrentTrack.transform.rotation;
		}
	}
}
