/*
 * Checks the level's figures and small UI helpers through their public members: the level-1
 * tutorial pop-ups, a passenger walking in and out along paths, the parking spot's shapes, a
 * patrol walker and text typed a letter at a time. Each test builds its objects with Scenes.Add,
 * runs one EngineLoop.Frame so their start-up code runs, then drives them by calls and by Frames
 * and checks active flags, positions and Time.timeScale. SelectedLevel is stored before the
 * objects that read it are built, either by Level or by Passenger.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FigureTests : Host
{
	/// <summary>
	/// Wires the tutorial's references and runs one frame so its start-up has already read
	/// SelectedLevel; callers must call Level before this.
	/// </summary>
	static DriverInstructions Tutorial()
	{
		DriverInstructions tutorial = Scenes.Add<DriverInstructions>("Instructions");
		Scenes.Wire(tutorial);
		EngineLoop.Frame();
		return tutorial;
	}

	/// <summary>
	/// Reads by reflection every public field ending in Master, Student or Obj, casts each to
	/// GameObject and keeps the names of the active ones; a matching field of another type would
	/// throw here. After the two welcome calls only welcomeObjStudent is active, so the array holds
	/// that one name.
	/// </summary>
	static string[] Shown(DriverInstructions tutorial) => typeof(DriverInstructions).GetFields()
		.Where(f => f.Name.EndsWith("Master") || f.Name.EndsWith("Student") || f.Name.EndsWith("Obj"))
		.Where(f => ((GameObject)f.GetValue(tutorial)).activeSelf).Select(f => f.Name).ToArray();

	[Fact]
	public void TheTutorialShowsInLevel1OneStepAtATime()
	{
		LevelScene level = Level();
		DriverInstructions tutorial = Tutorial();
		Assert.True(tutorial.level1Instruction.activeSelf);
		tutorial.MasterWelcomePopUp();
		tutorial.StudentWelcomePopUp();
		Assert.Equal(new[] { "welcomeObjStudent" }, Shown(tutorial));

		// Time is paused first so the check below shows the door step sets timeScale back to 1.
		Time.timeScale = 0;
		tutorial.MasterOpenDoorTapIns();
		Assert.Equal(new[] { "tapOpenDoorObjMaster" }, Shown(tutorial));
		Assert.True(level.Game.DoorsOpenButton.activeSelf);
		Assert.Equal(1, Time.timeScale);

		tutorial.MasterAccelHelp();
		Assert.True(level.Game.AccelHelp.activeSelf);
		tutorial.StudenFinish();
		Assert.Equal(new[] { "studentFinishObj" }, Shown(tutorial));
	}

	[Fact]
	public void TheTutorialStaysHiddenInOtherLevels()
	{
		Level(2);
		Assert.False(Tutorial().level1Instruction.activeSelf);
	}

	/// <summary>
	/// Builds a parent with one child per point, in argument order; with no points it is a bare
	/// marker transform, and with three origin points it stands for three shapes.
	/// </summary>
	static Transform Path(string name, params Vector3[] points)
	{
		Transform path = new GameObject(name).transform;
		foreach (Vector3 point in points)
		{
			Transform child = new GameObject("Point").transform;
			child.parent = path;
			child.position = point;
		}
		return path;
	}

	static Passenger Passenger(int level)
	{
		// SelectedLevel is stored before the component is added, so its first frame picks the
		// driver figure for level 1 and the station figure otherwise.
		PlayerPrefs.SetInt("SelectedLevel", level);
		Passenger passenger = Scenes.Add<Passenger>("Passenger");
		passenger.Child = Scenes.Add<Animator>("Driver").gameObject;
		passenger.stationPassenger = Scenes.Add<Animator>("StationPassenger").gameObject;
		// The driver walks (0,0,10) then (10,0,10) in and (20,0,0) then (30,0,0) out; the
		// passenger's in path has the single point (0,0,-10).
		passenger.PathGroup = Path("In", new Vector3(0, 0, 10), new Vector3(10, 0, 10));
		passenger.outPathGroup = Path("Out", new Vector3(20, 0, 0), new Vector3(30, 0, 0));
		passenger.PathGroupPassenger = Path("PassengerIn", new Vector3(0, 0, -10));
		passenger.outPathGroupPassenger = Path("PassengerOut", new Vector3(-20, 0, 0), new Vector3(-30, 0, 0));
		EngineLoop.Frame();
		return passenger;
	}

	[Fact]
	public void TheDriverStepsInAlongThePathAndOutFromItsFirstPoint()
	{
		Passenger driver = Passenger(1);
		Assert.True(driver.Child.activeSelf);
		Assert.False(driver.stationPassenger.activeSelf);
		driver.StepIn();
		// After 180 frames the driver is near the first in point; 160 more bring it exactly to the
		// last point, where its figure is hidden.
		Frames(180);
		Assert.True(Vector3.Distance(new Vector3(0, 0, 10), driver.transform.position) < 0.5f);
		Frames(160);
		Assert.Equal(new Vector3(10, 0, 10), driver.transform.position);
		Assert.False(driver.Child.activeSelf);

		// Stepping out places the driver at the first out point at once, before any frame runs.
		driver.StepOut();
		Assert.True(driver.Child.activeSelf);
		Assert.Equal(new Vector3(20, 0, 0), driver.transform.position);
		Frames(310);
		Assert.Equal(new Vector3(30, 0, 0), driver.transform.position);
		Assert.False(driver.Child.activeSelf);

		driver.Reposition();
		Assert.Equal(Vector3.zero, driver.transform.position);
		Assert.True(driver.Child.activeSelf);
	}

	[Fact]
	public void TheStationPassengerWalksInOtherLevels()
	{
		Passenger passenger = Passenger(2);
		Assert.False(passenger.Child.activeSelf);
		Assert.True(passenger.stationPassenger.activeSelf);
		passenger.StepIn();
		Frames(340);
		Assert.Equal(new Vector3(0, 0, -10), passenger.transform.position);
		Assert.False(passenger.stationPassenger.activeSelf);

		passenger.Reposition();
		Assert.False(passenger.Child.activeSelf);
		Assert.True(passenger.stationPassenger.activeSelf);
	}

	[Fact]
	public void TheParkingSpotShowsTheSelectedTrainsShapeAlone()
	{
		Level();
		ParkingSpot spot = Scenes.Add<ParkingSpot>("ParkingSpot");
		// Three children at the origin stand for three train shapes; with train 2 selected by
		// Level only index 1 stays active.
		spot.ShapesParent = Path("Shapes", Vector3.zero, Vector3.zero, Vector3.zero);
		EngineLoop.Frame();
		Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => spot.ShapesParent.GetChild(i).gameObject.activeSelf));
	}

	[Fact]
	public void APatrolWalksTowardPos2AndTurnsBackNearIt()
	{
		Patrol patrol = Scenes.Add<Patrol>("Walker");
		patrol.gameObject.AddComponent<Animator>();
		patrol.Pos1 = Path("Pos1").transform;
		patrol.Pos2 = Path("Pos2").transform;
		// Pos1 is at the origin and Pos2 at z 10; the farthest z reached over 100 frames must fall
		// between 7 and 7.5, so the walker turns back before Pos2, and it must end below z 6.
		patrol.Pos2.position = new Vector3(0, 0, 10);
		patrol.Speed = 5;
		patrol.curAnim = 1;
		float nearest = 0;
		for (int frame = 0; frame < 100; frame++)
		{
			EngineLoop.Frame();
			nearest = System.Math.Max(nearest, patrol.transform.position.z);
		}
		Assert.InRange(nearest, 7, 7.5f);
		Assert.True(patrol.transform.position.z < 6);
	}

	[Fact]
	public void TextIsTypedALetterAtATimeWithItsSound()
	{
		Text text = Scenes.Add<Text>("introText");
		text.text = "Hi!";
		// The typer sits on the Text's own object; after the first frame only "H" shows with no
		// sound, and ten frames later the whole "Hi!" shows with the sound playing.
		TextTyper typer = text.gameObject.AddComponent<TextTyper>();
		typer.typingSnd = Scenes.Add<AudioSource>("TypingSound");
		EngineLoop.Frame();
		Assert.Equal("H", text.text);
		Assert.False(typer.typingSnd.isPlaying);
		Frames(10);
		Assert.Equal("Hi!", text.text);
		Assert.True(typer.typingSnd.isPlaying);
	}
}
