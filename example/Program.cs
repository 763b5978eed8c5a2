// The start: plays Unity's part for one run of the game. It builds the menu scene, plays train 1,
// builds level 1 on "Loading", then drives as the player and delivers trigger contacts as the
// physics engine would, printing what the game's own classes show.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

MenuScene menu = Scenes.Menu();
// One frame gives the menu's scripts their Awake and Start, since the stub engine runs those only
// inside EngineLoop.Frame, not when a component is added.
EngineLoop.Frame();
Console.WriteLine($"Menu: train {PlayerPrefs.GetInt("SelectedTrain")}, money {menu.Selection.MoneyAvail.text}");
menu.Selection.UpdateIndex(true);
menu.Selection.BuyTrain();
Console.WriteLine($"Train 2 costs {menu.Selection.PriceText.text}; buying it shows menu 3: {menu.Menus.Menus[3].activeSelf}");
menu.Selection.UpdateIndex(false);
menu.Selection.GotoLevel();
// loadedLevel holds the last name given to Application.LoadLevel, which in the stub also ends
// every menu object; the level is then built by hand below.
Console.WriteLine($"Loading \"{EngineLoop.loadedLevel}\" with train {PlayerPrefs.GetInt("SelectedTrain")}");

PlayerPrefs.SetInt("SelectedLevel", 1); // chosen on the level menu, which is not among these scripts
LevelScene level = Scenes.Level();
GameManager game = level.Game;
Collider turn = level.Turn.GetComponent<Collider>();
// The triggers in their order along z: 60, 130, 160, 175, 250 and 350.
Collider[] triggers = { level.SpeedZone, level.XPCheckpoint, level.Coin, turn, level.Signal, level.Parking };
// Add and Remove return false on a repeat, so Enter and Exit go out once per contact while Stay
// goes every frame.
HashSet<Collider> inside = new HashSet<Collider>();
Text[] popups = { game.GoodTextPop, game.BadTextPop };
string track = "", popup = "";
level.Train.Accel = 8;

// 2000 frames are 40 s of game time at the default 0.02 s a frame and timeScale 1.
for (int frame = 1; frame <= 2000 && !game.StationPanel.activeSelf; frame++)
{
	EngineLoop.Frame();
	GameObject lead = level.LeadCart.gameObject;
	if (game.TrainSpeed >= 40)
		level.Train.Accel = 0;
	foreach (Collider trigger in triggers)
	{
		float reach = trigger == turn ? 30 : 10;
		// A hidden trigger counts as out of reach, so one hidden while the cart is inside gets
		// OnTriggerExit on this pass.
		bool touching = trigger.gameObject.activeSelf && Vector3.Distance(lead.transform.position, trigger.transform.position) < reach;
		if (touching && inside.Add(trigger))
		{
			lead.SendMessage("OnTriggerEnter", trigger);
			if (trigger == turn)
			{
				// The slider's rect is centred on (300, 150) and 400 by 100, so x runs 100 to 500
				// and the touch at (450, 150) lands inside it, right of centre.
				level.Slider.OnPointerDown(null);
				Input.touches = new[] { new Touch { position = new Vector2(450, 150) } };
			}
			if (trigger == level.Parking)
				level.Train.Brake(true);
		}
		if (touching)
			lead.SendMessage("OnTriggerStay", trigger);
		else if (inside.Remove(trigger))
			lead.SendMessage("OnTriggerExit", trigger);
	}

	if (frame % 50 == 0)
		Console.WriteLine($"{Time.time,5:F1}s  speed {game.TrainSpeed,5:F1}  distance {game.DistanceTravelled,3}  limit {game.SpeedLimitText.text}  XP {game.XPText.text}  coins {game.coinsCollectTxt.text}");
	// On each change of track the drag is released and touches cleared, so the press made at the
	// turn lasts until the lead cart's track changes.
	if (level.LeadCart.CurrentTrack.name != track)
	{
		Console.WriteLine($"Lead cart on {track = level.LeadCart.CurrentTrack.name}");
		if (TurnSlider.Dragging)
			level.Slider.OnPointerUp(null);
		Input.touches = new Touch[0];
	}
	foreach (Text text in popups)
		if (text.gameObject.activeSelf && text.text != popup)
			Console.WriteLine($"Popup: {popup = text.text}");
}
Console.WriteLine(game.StationPanel.activeSelf
	? $"Station reached at {Time.time:F1}s, distance {game.DistanceTravelled}, XP {game.XP}, coins {game.coinsCollected}; money now {PlayerPrefs.GetInt("TotalMoney")}"
	: "Station not reached");
return game.StationPanel.activeSelf ? 0 : 1;
