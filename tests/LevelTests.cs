/*
 * Plays the level scene built by Host.Level through its lead cart, orbit camera, touch input and
 * contact messages, and checks the game state each step changes. Contacts reach the lead cart's
 * object by SendMessage through Enter, the way physics would deliver them, while collisions pass a
 * Collision carrying only its gameObject. Drive fixes the lead cart's speed for one frame so the
 * speed-dependent rules for XP and the station read a known value. Named makes throwaway triggers
 * whose name or tag is what the game reacts to, and many checks read text or XP right after a
 * single contact.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenFulcrum.Track;

public class LevelTests : Host
{
	/// <summary>A contact of the lead cart, as physics delivers it: none with an inactive object.</summary>
	static void Enter(LevelScene level, Collider other, string contact = "OnTriggerEnter")
	{
		// activeInHierarchy is checked, so a collider under a hidden parent also gets no contact;
		// this is how a trigger that hid itself is shown to fire once.
		if (other.gameObject.activeInHierarchy)
			level.LeadCart.gameObject.SendMessage(contact, other);
	}

	static Collider Named(string name, string tag = "Untagged")
	{
		// Every call makes a new object, so two calls with one name give two separate triggers.
		Collider trigger = Scenes.Add<Collider>(name);
		trigger.tag = tag;
		return trigger;
	}

	/// <summary>Drives the lead cart at this speed for one frame.</summary>
	static void Drive(LevelScene level, float speed)
	{
		// The cart's own Update still adds the train's Accel during this frame, so the speed stays
		// as set only while Accel is zero.
		level.LeadCart.Speed = speed;
		EngineLoop.Frame();
	}

	[Fact]
	public void OrbitCameraDriftsThenFollowsTheTouchpadAndDriftsAfterACrash()
	{
		LevelScene level = Level();
		Transform camera = level.Camera.transform;
		Vector3 first = camera.position;
		// The camera drifts during the first frames and stops by frame 30, so the 31st frame
		// leaves it where it was.
		Frames(30);
		Assert.NotEqual(first, camera.position);
		Vector3 still = camera.position;
		EngineLoop.Frame();
		Assert.Equal(still, camera.position);

		// A 10-pixel drag in x turns the camera; ResetCam and one frame bring it back exactly to
		// its start.
		Input.touches = new[] { new Touch { deltaPosition = new Vector2(10, 0) } };
		EngineLoop.Frame();
		Assert.NotEqual(still, camera.position);
		Input.touches = new Touch[0];
		level.Camera.ResetCam();
		EngineLoop.Frame();
		Assert.Equal(first, camera.position);

		// A crash starts the drift again from the reset position.
		level.Game.Crashed = true;
		EngineLoop.Frame();
		Assert.NotEqual(first, camera.position);
	}

	[Fact]
	public void OrbitCameraOnTheSelectionScreenTurnsInYawAloneWithin65()
	{
		LevelScene level = Level();
		level.Camera.TrainSelection = true;
		// 31 frames pass the start drift; a drag of (100,100) over five frames would turn further,
		// but the yaw stops at 65 and the y drag has no effect, leaving the camera 5 units behind
		// the lead cart.
		Frames(31);
		Input.touches = new[] { new Touch { deltaPosition = new Vector2(100, 100) } };
		Frames(5);
		Vector3 expected = Quaternion.Euler(0, 65, 0) * new Vector3(0, 0, -5) + level.LeadCart.transform.position;
		Assert.True(Vector3.Distance(expected, level.Camera.transform.position) < 0.01f);
	}

	[Fact]
	public void PinchZoomChangesTheDistanceWithin4To30AndPausesTheTouchpad()
	{
		LevelScene level = Level();
		// The touches were 100 pixels apart before this frame (150 and 250) and 200 apart now; the
		// distance drops to 4.2 in one frame and is held at 4 in the next, and the touchpad stays
		// off until no touches remain.
		Input.touches = new[]
		{
			new Touch { position = new Vector2(100, 100), deltaPosition = new Vector2(-50, 0) },
			new Touch { position = new Vector2(300, 100), deltaPosition = new Vector2(50, 0) },
		};
		EngineLoop.Frame();
		Assert.Equal(4.2f, level.Camera.distance, 3);
		Assert.False(level.Touchpad.isActive);
		EngineLoop.Frame();
		Assert.Equal(4f, level.Camera.distance);
		Input.touches = new Touch[0];
		EngineLoop.Frame();
		Assert.True(level.Touchpad.isActive);
	}

	[Fact]
	public void DrivingMovesTheCartsAlongTheTracksAndCountsTheDistance()
	{
		LevelScene level = Level();
		level.Train.Accel = 20;
		// With Accel 20, 150 frames carry the lead cart onto Track2; the game's TrainSpeed lies
		// within half a unit below the cart's, and the second cart trails 10 units in z.
		Frames(150);
		Assert.Equal("Track2", level.LeadCart.CurrentTrack.name);
		Assert.InRange(level.Game.TrainSpeed, level.LeadCart.Speed - 0.5f, level.LeadCart.Speed);
		Assert.Equal(level.LeadCart.transform.position.z - 10, level.Train.AllCarts[1].transform.position.z, 1);
		level.Train.StopTrain();
		EngineLoop.Frame();
		// After stopping, DistanceTravelled is the whole part of Progress, over 100 here.
		Assert.Equal((int)level.Train.Progress(), level.Game.DistanceTravelled);
		Assert.True(level.Game.DistanceTravelled > 100);
	}

	[Fact]
	public void BrakesSlowEveryCartAndTheControlsStopResetAndStabilize()
	{
		LevelScene level = Level();
		level.Train.Accel = 20;
		Frames(50);
		float speed = level.LeadCart.Speed;
		// Braking lowers the train's Accel below 20 and every cart's speed below the speed before
		// braking; after release one frame is enough to gain speed again.
		level.Train.Brake(true);
		Frames(10);
		Assert.True(level.Train.Accel < 20);
		Assert.All(level.Train.AllCarts, cart => Assert.True(cart.Speed < speed));
		level.Train.Brake(false);
		speed = level.LeadCart.Speed;
		EngineLoop.Frame();
		Assert.True(level.LeadCart.Speed > speed);

		level.Train.StopTrain();
		// A stopped train holds its carts, so CurPos stays the same over five frames.
		float pos = level.LeadCart.CurPos;
		Frames(5);
		Assert.Equal(pos, level.LeadCart.CurPos);
		level.LeadCart.transform.rotation = Quaternion.Euler(0, 0, 90);
		level.Train.StabilizeTrain();
		Assert.Equal(Vector3.zero, level.LeadCart.transform.localEulerAngles);
		level.Train.ResetTrain();
		// Resetting returns the lead cart to 0.2, the place it held when its Start ran.
		Assert.Equal(0.2f, level.LeadCart.CurPos);
	}

	[Fact]
	public void ReverseDrivesEveryTrackBackward()
	{
		LevelScene level = Level();
		// Reverse turns every game track and the siding to Backward, so Accel 20 pulls the lead
		// cart below its start of 0.2 within ten frames.
		level.Tracks.ChangeDirection(true);
		Assert.All(level.GameTracks.Append(level.Siding), t => Assert.Equal(Track.SpeedAndForce.ActDirection.Backward, t.acceleration.direction));
		level.Train.Accel = 20;
		Frames(10);
		Assert.True(level.LeadCart.CurPos < 0.2f);
		level.Tracks.ChangeDirection(false);
		Assert.All(level.GameTracks.Append(level.Siding), t => Assert.Equal(Track.SpeedAndForce.ActDirection.Forward, t.acceleration.direction));
	}

	[Fact]
	public void TheTurnSliderSwitchesTheBranchWhileTheLeadCartIsInTheTurn()
	{
		LevelScene level = Level();
		// GameTracks[1] leads to the siding until switched; the branch changes only while the
		// slider is held and the lead cart is on this entry track.
		Track entry = level.GameTracks[1];
		Assert.Same(level.Siding, entry.NextTrack);
		level.LeadCart.CurrentTrack = entry;
		level.Slider.OnPointerDown(null);
		// A held touch at x 450 chooses the right way, so LeftTurn is false and the turn links
		// GameTracks[2] both ways and disables the siding's collider.
		Input.touches = new[] { new Touch { position = new Vector2(450, 150) } };
		EngineLoop.Frame();
		Assert.False(level.Game.LeftTurn);
		Enter(level, level.Turn.GetComponent<Collider>(), "OnTriggerStay");
		Assert.Same(level.GameTracks[2], entry.NextTrack);
		Assert.Same(entry, level.GameTracks[2].PrevTrack);
		Assert.False(level.Siding.GetComponent<MeshCollider>().enabled);

		Input.touches = new[] { new Touch { position = new Vector2(150, 150) } };
		EngineLoop.Frame();
		// Once the slider is released the turn leaves the link alone, and while the cart is on
		// GameTracks[0] it leaves it too.
		level.Slider.OnPointerUp(null);
		Enter(level, level.Turn.GetComponent<Collider>(), "OnTriggerStay");
		Assert.Same(level.GameTracks[2], entry.NextTrack);
		level.Slider.OnPointerDown(null);
		level.LeadCart.CurrentTrack = level.GameTracks[0];
		Enter(level, level.Turn.GetComponent<Collider>(), "OnTriggerStay");
		Assert.Same(level.GameTracks[2], entry.NextTrack);
		level.LeadCart.CurrentTrack = entry;
		// Back on the entry track with the slider held, the last slider place, x 150, links the
		// siding again.
		Enter(level, level.Turn.GetComponent<Collider>(), "OnTriggerStay");
		Assert.Same(level.Siding, entry.NextTrack);
	}

	[Fact]
	public void ABarricadeCrashesTheTrainOnce()
	{
		LevelScene level = Level();
		GameObject barricade = new GameObject("Barricade") { tag = "Barricade" };
		level.LeadCart.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = barricade });
		Assert.True(level.Game.Crashed && level.Game.BarricadeHit);
		Assert.True(level.Game.LifePanel.activeSelf);
		level.Game.ShowLifePanel(false);
		// The life panel was hidden by hand, so it staying hidden after a second hit shows the
		// crash is counted once.
		level.LeadCart.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = barricade });
		Assert.False(level.Game.LifePanel.activeSelf);
	}

	[Fact]
	public void ASpotBarricadeCrashesTheTrain()
	{
		LevelScene level = Level();
		// A SpotBarricade crashes the train and shows the life panel but leaves BarricadeHit
		// false.
		level.LeadCart.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject { tag = "SpotBarricade" } });
		Assert.True(level.Game.Crashed);
		Assert.False(level.Game.BarricadeHit);
		Assert.True(level.Game.LifePanel.activeSelf);
	}

	[Fact]
	public void ACoinIsCollectedWithItsSound()
	{
		LevelScene level = Level();
		Enter(level, level.Coin);
		Assert.False(level.Coin.gameObject.activeSelf);
		Assert.True(GameObject.Find("CoinSound").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("1", level.Game.coinsCollectTxt.text);
	}

	[Fact]
	public void NamedTriggersLightTheIndicatorsAndShowTheHelp()
	{
		LevelScene level = Level();
		GameManager game = level.Game;
		// The two indicators replace each other and HideIndicators clears both; PinchHelp replaces
		// CamerRotateHelp.
		Enter(level, Named("LeftTurnIndicator"));
		Assert.True(game.LeftIndicator.activeSelf);
		Enter(level, Named("RightTurnIndicator"));
		Assert.True(game.RightIndicator.activeSelf && !game.LeftIndicator.activeSelf);
		Enter(level, Named("LeftTurnIndicator"));
		Assert.False(game.RightIndicator.activeSelf);
		Enter(level, Named("HideIndicators"));
		Assert.False(game.LeftIndicator.activeSelf);
		Enter(level, Named("CamerRotateHelp"));
		Assert.True(game.CamRotateHelp.activeSelf);
		Enter(level, Named("PinchHelp"));
		Assert.True(game.PinchHelp.activeSelf && !game.CamRotateHelp.activeSelf);
		// In level 1 the left-turn help stays hidden and time keeps running.
		Enter(level, Named("LeftTurnHelp"));
		Assert.False(game.LeftTurnHelp.activeSelf);
		Assert.Equal(1, Time.timeScale);
		foreach (string help in new[] { "CamHelp", "HornZoneHelp", "SignalHelp", "BrakeHelpEnd" })
		{
			// timeScale is set to 1 before each of these helps so each one alone is shown to pause
			// the game.
			Time.timeScale = 1;
			Enter(level, Named(help));
			Assert.Equal(0, Time.timeScale);
		}
		Assert.True(game.CamHelp.activeSelf && game.HornZoneHelp.activeSelf && game.SignalHelp.activeSelf && game.BrakeHelpEnd.activeSelf);
		Assert.False(game.PinchHelp.activeSelf);
	}

	[Fact]
	public void TheLeftTurnHelpShowsInLevel2()
	{
		LevelScene level = Level(2);
		Enter(level, Named("LeftTurnHelp"));
		Assert.True(level.Game.LeftTurnHelp.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void CheckpointsSignalsAndTheHornZonePayXPWithPopups()
	{
		LevelScene level = Level();
		GameManager game = level.Game;
		// Speed 59 under limit 60 pays 10 XP at the checkpoint; the signal adds 100 for 110, and
		// the horn held in the horn zone adds 100 more for 210.
		game.CurSpeedLimit = 60;
		Drive(level, 59);
		Enter(level, level.XPCheckpoint);
		Assert.Equal("10", game.XPText.text);
		Enter(level, level.Signal);
		Assert.Equal(110, game.XP);
		Assert.Equal("Signal XP : +100XP", game.GoodTextPop.text);
		game.Horn(true);
		Enter(level, Named("HornZoneMain"), "OnTriggerStay");
		Assert.Equal(210, game.XP);
		Assert.Equal("Horn Zone XP : +100XP", game.GoodTextPop.text);
	}

	[Fact]
	public void DrivingExactlyAtTheLimitCostsXP()
	{
		LevelScene level = Level();
		level.Game.CurSpeedLimit = 60;
		// Speed 60 equal to limit 60 costs 5 XP, so paying needs a speed strictly below the limit.
		Drive(level, 60);
		Enter(level, level.XPCheckpoint);
		Assert.Equal(-5, level.Game.XP);
	}

	[Fact]
	public void ASignalJumpedWhileOnCostsXPAndPaysOnce()
	{
		LevelScene level = Level();
		level.Signal.GetComponent<SignalXPTrigger>().MySignal.SignalOn = true;
		// With its signal on, the trigger costs 50 XP, shows only the bad pop-up and hides itself,
		// so the second Enter sends nothing and XP stays -50.
		Enter(level, level.Signal);
		Assert.False(level.Signal.gameObject.activeSelf);
		Assert.Equal("Signal Jumped: -50XP", level.Game.BadTextPop.text);
		Assert.True(level.Game.BadTextPop.gameObject.activeSelf && !level.Game.GoodTextPop.gameObject.activeSelf);
		Enter(level, level.Signal);
		Assert.Equal(-50, level.Game.XP);
	}

	[Fact]
	public void TheHornZonePaysOnceAndLeavingWithoutTheHornCostsXP()
	{
		LevelScene level = Level();
		Collider zone = Named("HornZoneMain");
		// Staying without the horn pays nothing; with the horn, two stays in the same zone pay 100
		// once.
		Enter(level, zone, "OnTriggerStay");
		Assert.Equal(0, level.Game.XP);
		level.Game.Horn(true);
		Enter(level, zone, "OnTriggerStay");
		Enter(level, zone, "OnTriggerStay");
		Assert.Equal(100, level.Game.XP);

		level.Game.Horn(false);
		Collider missed = Named("HornZoneMain");
		// Leaving a fresh zone without the horn costs 50, taking XP from 100 to 50.
		Enter(level, missed, "OnTriggerExit");
		Assert.Equal(50, level.Game.XP);
		Assert.Equal("Missed to horn : -50XP", level.Game.BadTextPop.text);
	}

	[Fact]
	public void ASpeedZoneShowsAndSetsItsLimit()
	{
		LevelScene level = Level();
		// The speed board reads 60 from the start, before any zone is entered.
		Assert.Equal("60", GameObject.Find("SpeedBoardText").GetComponent<TextMesh>().text);
		Enter(level, level.SpeedZone);
		Assert.Equal(60, level.Game.CurSpeedLimit);
		Assert.Equal("60", level.Game.SpeedLimitText.text);
	}

	[Fact]
	public void AnAITriggerStartsItsTrainOnceAndACharEnablerSwitchesFigures()
	{
		LevelScene level = Level();
		Track track = Scenes.Add<Track>("AITrack");
		// Length 100 and TrackIndex -2 put the AI track outside GameTracks; two frames let the new
		// objects start.
		track.Length = 100;
		track.TrackIndex = -2;
		Collider contact = Named("AITrigger");
		AITrigger trigger = contact.gameObject.AddComponent<AITrigger>();
		trigger.AITrain = Scenes.Add<TrainController>("AITrain");
		TrackCart cart = Scenes.Add<TrackCart>("AICart", trigger.AITrain.transform);
		cart.CurrentTrack = track;
		Collider switcher = Named("CharEnabler");
		CharEnabler figures = switcher.gameObject.AddComponent<CharEnabler>();
		figures.CharSet = Scenes.Hidden("NearFigures");
		figures.OtherCharSet = new GameObject("FarFigures");
		Frames(2);

		Enter(level, contact);
		Frames(5);
		// Five frames after the contact the AI cart is moving, the trigger has hidden itself and
		// the pop-up shows its text as spelled.
		Assert.True(cart.Speed > 0);
		Assert.False(trigger.gameObject.activeSelf);
		Assert.Equal("SIGNAL APPROACING", level.Game.GoodTextPop.text);
		Enter(level, switcher);
		// The enabler shows its hidden set and hides the other.
		Assert.True(figures.CharSet.activeSelf);
		Assert.False(figures.OtherCharSet.activeSelf);
	}

	[Fact]
	public void TheStationIsReachedSlowlyOnceAndPaysTheCoins()
	{
		LevelScene level = Level();
		Enter(level, level.Coin);
		// At speed 10 the station is reached: its panel shows, the parking trigger hides, every
		// cart stops and the one coin collected becomes TotalMoney 1.
		Drive(level, 10);
		Enter(level, level.Parking, "OnTriggerStay");
		Assert.True(level.Game.StationPanel.activeSelf);
		Assert.False(level.Parking.gameObject.activeSelf);
		Assert.All(level.Train.AllCarts, cart => Assert.Equal(0, cart.Speed));
		Assert.Equal(1, PlayerPrefs.GetInt("TotalMoney"));
	}

	[Fact]
	public void TheStationIsNotReachedTooFastOrCrashed()
	{
		LevelScene level = Level();
		// Speed 20 is too fast for the station, and after a crash even speed 10 is refused,
		// leaving the parking trigger active.
		Drive(level, 20);
		Enter(level, level.Parking, "OnTriggerStay");
		Assert.False(level.Game.StationPanel.activeSelf);
		level.Game.Crashed = true;
		Drive(level, 10);
		Enter(level, level.Parking, "OnTriggerStay");
		Assert.False(level.Game.StationPanel.activeSelf);
		Assert.True(level.Parking.gameObject.activeSelf);
	}
}
