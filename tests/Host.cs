using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh scene, empty PlayerPrefs and the engine's defaults.</summary>
public abstract class Host
{
	protected Host()
	{
		EngineLoop.NewScene();
		EngineLoop.loadedLevel = null;
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Input.touches = new Touch[0];
		AudioListener.volume = 1;
		TurnSlider.Dragging = false;
	}

	/// <summary>The level-1 scene with train 2 selected, after its first frame.</summary>
	protected static LevelScene Level(int level = 1)
	{
		PlayerPrefs.SetInt("SelectedLevel", level);
		PlayerPrefs.SetInt("SelectedTrain", 2);
		LevelScene scene = Scenes.Level();
		EngineLoop.Frame();
		return scene;
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			EngineLoop.Frame();
	}
}
