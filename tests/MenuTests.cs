/*
 * Drives the menu scene built by Scenes.Menu and checks train choice, buying, unlocking, starting
 * a level, lock icons and sound settings against PlayerPrefs. Menu stores TotalMoney before the
 * scene's first frame, so the screens read it when they start. Unlocks are stored as the string
 * "true" under TrainUnlocked and the 1-based train number, with TotalMoney, SelectedTrain, Music
 * and Sound holding the rest.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Host
{
	static MenuScene Menu(int money = 0)
	{
		PlayerPrefs.SetInt("TotalMoney", money);
		MenuScene menu = Scenes.Menu();
		EngineLoop.Frame();
		return menu;
	}

	[Fact]
	public void ChoosingATrainShowsItAloneWithItsPrice()
	{
		MenuScene menu = Menu(500);
		TrainSelection selection = menu.Selection;
		// Stepping forward from the first train shows train 2 alone with its specs and price 1000;
		// the buy button shows while it is locked, and 500 is shown as money even though it is too
		// little.
		selection.UpdateIndex(true);
		Assert.Equal(new[] { "Train2" }, selection.AllCars.Where(c => c.activeSelf).Select(c => c.name));
		Assert.Equal(new[] { "Specs2" }, selection.AllSpecs.Where(c => c.activeSelf).Select(c => c.name));
		Assert.Equal("1000", selection.PriceText.text);
		Assert.True(selection.BuyButton.activeSelf);
		Assert.Equal("500", selection.MoneyAvail.text);

		// Stepping past train 15 stays on train 15 (index 14), and stepping back from train 1
		// stays on it, with no buy button since train 1 starts unlocked.
		selection.CheckCurrentTrain(15);
		selection.UpdateIndex(true);
		Assert.True(selection.AllCars[14].activeSelf);
		selection.CheckCurrentTrain(1);
		selection.UpdateIndex(false);
		Assert.True(selection.AllCars[0].activeSelf);
		Assert.False(selection.BuyButton.activeSelf);
	}

	[Fact]
	public void BuyingATrainSpendsItsPriceAndUnlocksIt()
	{
		MenuScene menu = Menu(2500);
		menu.Selection.CheckCurrentTrain(2);
		// 2500 less the price of 1000 leaves 1500, stored and shown, and the buy button goes away.
		menu.Selection.BuyTrain();
		Assert.Equal(1500, PlayerPrefs.GetInt("TotalMoney"));
		Assert.Equal("true", PlayerPrefs.GetString("TrainUnlocked2"));
		Assert.Equal("1500", menu.Selection.MoneyAvail.text);
		Assert.False(menu.Selection.BuyButton.activeSelf);
	}

	[Fact]
	public void TooLittleMoneyShowsMenu3AndBuysNothing()
	{
		MenuScene menu = Menu(999);
		menu.Selection.CheckCurrentTrain(2);
		// 999 is one short of 1000, so only the fourth menu shows and money and the lock stay as
		// they were.
		menu.Selection.BuyTrain();
		Assert.Equal(new[] { false, false, false, true }, menu.Menus.Menus.Select(m => m.activeSelf));
		Assert.Equal(999, PlayerPrefs.GetInt("TotalMoney"));
		Assert.NotEqual("true", PlayerPrefs.GetString("TrainUnlocked2"));
	}

	[Fact]
	public void UnlockAllTrainsUnlocksAllFifteen()
	{
		MenuScene menu = Menu();
		// All fifteen trains, numbered 1 to 15, are stored as unlocked.
		menu.Selection.UnlockAllTrains();
		Assert.All(Enumerable.Range(1, 15), n => Assert.Equal("true", PlayerPrefs.GetString("TrainUnlocked" + n)));
		menu.Selection.CheckCurrentTrain(15);
		Assert.False(menu.Selection.BuyButton.activeSelf);
	}

	[Fact]
	public void PlayingAnUnlockedTrainStoresItAndLoads()
	{
		PlayerPrefs.SetString("TrainUnlocked3", "true");
		MenuScene menu = Menu();
		menu.Selection.CheckCurrentTrain(3);
		// An unlocked train is stored as SelectedTrain 3 and the Loading scene is asked for.
		menu.Selection.GotoLevel();
		Assert.Equal(3, PlayerPrefs.GetInt("SelectedTrain"));
		Assert.Equal("Loading", EngineLoop.loadedLevel);
	}

	[Fact]
	public void PlayingALockedTrainIsAnsweredUnpaidAndLoadsNothing()
	{
		MenuScene menu = Menu();
		menu.Selection.CheckCurrentTrain(2);
		// A locked train loads nothing and SelectedTrain reads 1, not 2.
		menu.Selection.GotoLevel();
		Assert.Null(EngineLoop.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedTrain"));
		Assert.NotEqual("true", PlayerPrefs.GetString("TrainUnlocked2"));
	}

	[Fact]
	public void LockIconsShowWhileTheirTrainIsLocked()
	{
		PlayerPrefs.SetString("TrainUnlocked2", "true");
		MenuScene menu = Menu();
		// With only train 2 stored as unlocked, the lock shows on the third icon alone; train 1
		// needs nothing stored.
		Assert.Equal(new[] { false, false, true }, menu.Icons.Take(3).Select(i => i.lockIcon.activeSelf));
	}

	[Fact]
	public void SettingsStartFromStoredVolumesAndMuteAndStore()
	{
		PlayerPrefs.SetFloat("Music", 0.3f);
		Settings settings = Menu().Settings;
		// The music slider starts from the stored 0.3 and the sound slider from 1 with nothing
		// stored.
		Assert.Equal(0.3f, settings.MusicSlider.value);
		Assert.Equal(1f, settings.SoundSlider.value);
		Assert.Equal("SoundOn", settings.SoundButn.sprite.name);

		// Mute silences the listener and turns both buttons to Off; Mute1 restores volume 1 and
		// both On sprites.
		settings.Mute();
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("SoundOff", settings.SoundButn.sprite.name);
		Assert.Equal("MusicOff", settings.MusicButton.sprite.name);
		settings.Mute1();
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("MusicOn", settings.MusicButton.sprite.name);
		Assert.Equal("SoundOn", settings.SoundButn.sprite.name);

		settings.SoundSlider.value = 0.2f;
		settings.MusicSlider.value = 0.7f;
		// Applying stores the sound slider's 0.2 and sets the listener volume to the music
		// slider's 0.7.
		settings.UpdateAudioSettings();
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("Sound"));
		Assert.Equal(0.7f, AudioListener.volume);
	}
}
