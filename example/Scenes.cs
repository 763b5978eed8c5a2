// The host's part, shared by the start and the tests: builds the menu and level-1 scenes as their
// objects and Inspector fields would stand in Unity. No game rule lives here.
using System.Collections.Generic;
using System.Reflection;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.UI;
using ZenFulcrum.Track;

public class MenuScene
{
	public TrainSelection Selection;
	public MenuManager Menus;
	public Settings Settings;
	public TrainSelectionIcon[] Icons = new TrainSelectionIcon[15];
}

public class LevelScene
{
	public GameManager Game;
	public TrackManager Tracks;
	public Track[] GameTracks = new Track[4];
	public Track Siding;
	public TurnTrigger Turn;
	public TurnSlider Slider;
	public TrainController Train;
	public TrackCart LeadCart;
	public Collider SpeedZone, XPCheckpoint, Coin, Signal, Parking;
	public OrbitCamera Camera;
	public TCKTouchpad Touchpad;
}

public static class Scenes
{
	/// <summary>
	/// The object starts at the world origin, and the parent setter keeps world position, so a
	/// child of a moved parent gets an offsetting local position.
	/// </summary>
	public static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		return gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Inactive from the start, so the stub engine gives its scripts no Awake, Start or Update, and
	/// GameObject.Find skips it until it is shown.
	/// </summary>
	public static GameObject Hidden(string name)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.SetActive(false);
		return gameObject;
	}

	/// <summary>Fills each GameObject field with a hidden object and each Text with a text, by name.</summary>
	public static void Wire(Component script)
	{
		// GetFields returns only public fields; those of other types, such as trainController,
		// stay as they were and are set below. Text objects start active with an empty text.
		foreach (FieldInfo field in script.GetType().GetFields())
			if (field.FieldType == typeof(GameObject))
				field.SetValue(script, Hidden(field.Name));
			else if (field.FieldType == typeof(Text))
				field.SetValue(script, Add<Text>(field.Name));
	}

	/// <summary>Trains 1..15, train n priced 1000 x (n - 1); menus 0..3.</summary>
	public static MenuScene Menu()
	{
		MenuScene scene = new MenuScene();
		TrainSelection selection = scene.Selection = Add<TrainSelection>("TrainSelection");
		selection.AllCars = new GameObject[15];
		selection.AllSpecs = new GameObject[15];
		selection.TrainPrices = new int[15];
		for (int i = 0; i < 15; i++)
		{
			selection.AllCars[i] = new GameObject("Train" + (i + 1));
			selection.AllSpecs[i] = new GameObject("Specs" + (i + 1));
			// Index i is train i + 1, so train 1 costs 0 and train 2 costs 1000.
			selection.TrainPrices[i] = 1000 * i;
			scene.Icons[i] = Add<TrainSelectionIcon>("Icon" + (i + 1));
			scene.Icons[i].CurIndex = i + 1;
			scene.Icons[i].lockIcon = new GameObject("IconLock" + (i + 1));
		}
		selection.PricePatch = new GameObject("PricePatch");
		selection.PriceText = Add<Text>("PriceText");
		selection.MoneyAvail = Add<Text>("MoneyAvail");
		selection.BuyButton = new GameObject("BuyButton");
		selection.PlayButton = new GameObject("PlayButton");
		selection.Lock = new GameObject("Lock");
		selection.Fshare = new GameObject("Fshare");
		selection.RopeObj = new GameObject("Rope");

		scene.Menus = Add<MenuManager>("MenuManager");
		// Only Menu0 starts shown, as MenuManager.ShowMenu(0) would leave the panels.
		scene.Menus.Menus = new[] { new GameObject("Menu0"), Hidden("Menu1"), Hidden("Menu2"), Hidden("Menu3") };
		// No reference is kept; AdManager sets its static instance in Awake on the first frame.
		Add<AdManager>("AdManager");

		Settings settings = scene.Settings = Add<Settings>("Settings");
		settings.SoundSprites = new[] { new Sprite { name = "SoundOff" }, new Sprite { name = "SoundOn" } };
		settings.MusicSprites = new[] { new Sprite { name = "MusicOff" }, new Sprite { name = "MusicOn" } };
		settings.SoundButn = Add<Image>("SoundButton");
		settings.MusicButton = Add<Image>("MusicButton");
		settings.SoundSlider = Add<Slider>("SoundSlider");
		settings.MusicSlider = Add<Slider>("MusicSlider");
		return scene;
	}

	/// <summary>
	/// The stub has no physics, so the host reads contacts from the distance to this position on
	/// the z axis.
	/// </summary>
	static Collider Trigger(string name, string tag, float z)
	{
		Collider trigger = Add<Collider>(name);
		trigger.tag = tag;
		trigger.transform.position = new Vector3(0, 0, z);
		return trigger;
	}

	/// <summary>
	/// Four 100-unit game tracks in a line along z, with a siding (TrackIndex -1) turning left off
	/// the end of track 2, the default branch of the turn. A train of two carts stands on track 1.
	/// </summary>
	public static LevelScene Level()
	{
		LevelScene scene = new LevelScene();
		GameManager game = scene.Game = Add<GameManager>("GameManager");
		// Wire hides every GameObject field, so StationPanel stays off until StationReached shows
		// it, which ends the example's loop.
		Wire(game);

		// Track i + 1 sits at z = 100 i, so track 2 spans z 100 to 200; each track is linked to
		// its neighbour both ways.
		for (int i = 0; i < 4; i++)
		{
			Track track = scene.GameTracks[i] = Add<Track>("Track" + (i + 1));
			track.gameObject.AddComponent<MeshCollider>();
			track.Length = 100;
			track.TrackIndex = i + 1;
			track.transform.position = new Vector3(0, 0, 100 * i);
			if (i > 0)
			{
				track.PrevTrack = scene.GameTracks[i - 1];
				track.PrevTrack.NextTrack = track;
			}
		}
		Track siding = scene.Siding = Add<Track>("Siding");
		siding.gameObject.AddComponent<MeshCollider>();
		siding.Length = 100;
		siding.TrackIndex = -1;
		siding.transform.position = new Vector3(0, 0, 200);
		// A -30° turn about y points the siding's forward to about (-0.5, 0, 0.87), toward -x, the
		// left side.
		siding.transform.rotation = Quaternion.Euler(0, -30, 0);
		scene.Tracks = Add<TrackManager>("TrackManager");
		scene.Tracks.GameTracks = new List<Track>(scene.GameTracks);
		scene.Tracks.ExtraPlayerTracks = new List<Track> { siding };

		TurnTrigger turn = scene.Turn = Add<TurnTrigger>("TurnTrigger");
		turn.gameObject.AddComponent<Collider>();
		// At z 175, on track 2, 25 units before its end at 200 where the branches part.
		turn.transform.position = new Vector3(0, 0, 175);
		turn.EntryTrack = scene.GameTracks[1];
		turn.LeftTrack = siding;
		turn.RightTrack = scene.GameTracks[2];
		// Left is the siding and right is track 3; the signal at z 250 and the parking at z 350
		// lie only on the straight right branch.
		turn.DefaultLeft = true;

		GameObject slider = new GameObject("TurnSlider");
		RectTransform rect = slider.AddComponent<RectTransform>();
		rect.position = new Vector3(300, 150);
		// Centred on its position, as the stub's GetWorldCorners takes it, the slider spans x 100
		// to 500 and y 100 to 200.
		rect.sizeDelta = new Vector2(400, 100);
		scene.Slider = slider.AddComponent<TurnSlider>();
		scene.Slider.canvas = Add<Canvas>("Canvas");
		scene.Slider.Thumb = new GameObject("Thumb");
		scene.Slider.Thumb.transform.position = rect.position;

		// Wire leaves trainController unset, so the train is joined to GameManager here.
		scene.Train = game.trainController = Add<TrainController>("Train");
		for (int i = 0; i < 2; i++)
		{
			// Cart 1 is added first, so GetChild(0) below returns it, and it gets the larger
			// CurPos.
			TrackCart cart = Add<TrackCart>("Cart" + (i + 1), scene.Train.transform);
			cart.CurrentTrack = scene.GameTracks[0];
			cart.CurPos = 0.2f - 0.1f * i;
		}
		scene.LeadCart = scene.Train.transform.GetChild(0).GetComponent<TrackCart>();
		// Only the lead cart gets a TrainEngine, so trigger messages the host sends to that cart
		// reach it.
		scene.LeadCart.gameObject.AddComponent<TrainEngine>();

		scene.SpeedZone = Trigger("SpeedZone", "SpeedZone", 60);
		SpeedZone zone = scene.SpeedZone.gameObject.AddComponent<SpeedZone>();
		zone.Limit = 60;
		zone.SpeedText = Add<TextMesh>("SpeedBoardText").gameObject;
		scene.XPCheckpoint = Trigger("XPCheckpoint", "XPTrigger", 130);
		scene.Coin = Trigger("Coin", "coin", 160);
		Add<AudioSource>("CoinSound");
		scene.Signal = Trigger("SignalXPTrigger", "Untagged", 250);
		// A new TrackSignal has SignalOn false, so this signal starts off.
		scene.Signal.gameObject.AddComponent<SignalXPTrigger>().MySignal = Add<TrackSignal>("Signal");
		scene.Parking = Trigger("ParkingTrigger", "ParkingTrigger", 350);

		scene.Camera = Add<OrbitCamera>("Camera");
		scene.Camera.target = scene.LeadCart.transform;
		scene.Touchpad = Add<TCKTouchpad>("Touchpad");
		PinchZoom pinch = Add<PinchZoom>("PinchZoom");
		pinch.TouchPad = scene.Touchpad;
		pinch.count = 2;
		return scene;
	}
}
