/*
 * Exercises LevelManager, ResizeGUI and SmoothFollow on the stub engine, moving the clock with
 * Time.Advance instead of running frames. Each level test builds its manager through Level and
 * then checks the TextMesh texts, the active flags and GameManager's statics. Those statics and
 * PlayerPrefs outlive a test, so each test sets the values it relies on, such as currentLevel,
 * levelToLoad or the screen size, before it builds.
 */
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the scripts' static state, run one at a time.
public class ScriptTests
{
	// Loads a level as the engine would, then builds and starts its level manager.
	static LevelManager Level(int timeLeft)
	{
		// LoadLevel clears the scheduled calls, so no earlier level's InvokeRepeating can fire
		// here. It also resets loadedLevelName to "level1", which later asserts use to tell
		// whether a new level was loaded.
		Application.LoadLevel("level1");
		GameManager.NombreDePartie = 0;
		LevelManager manager = new GameObject("LevelManager").AddComponent<LevelManager>();
		manager.decompte = new GameObject("decompte").AddComponent<TextMesh>();
		manager.GUITimeLeft = new GameObject("GUITimeLeft").AddComponent<TextMesh>();
		manager.Controls = new GameObject("Controls");
		manager.pausePanel = new GameObject("pausePanel");
		manager.TimeLeft = timeLeft;
		manager.Start();
		return manager;
	}

	[Fact]
	public void Countdown()
	{
		LevelManager manager = Level(30);
		Assert.False(manager.pausePanel.activeSelf);
		Assert.Equal(0.02f, Time.fixedDeltaTime);
		// The texts 3, 2, 1 and GO appear after 1 to 4 seconds, and the game counts as started
		// only with GO. Two seconds later the clock reads 28 of 30.
		foreach (string text in new[] { "3", "2", "1", "GO" })
		{
			Assert.False(manager.gameStarted);
			Time.Advance(1);
			Assert.Equal(text, manager.decompte.text);
		}
		Assert.True(manager.gameStarted);
		Time.Advance(1);
		Assert.False(manager.decompte.gameObject.activeSelf);
		Time.Advance(1);
		Assert.Equal("28", manager.GUITimeLeft.text);
	}

	[Fact]
	public void TimesUp()
	{
		GameManager.levelToLoad = "level2";
		LevelManager manager = Level(2);
		// The game starts at 4 s and its 2 s run out at 6 s.
		Time.Advance(6);
		Assert.Equal("Time's Up", manager.decompte.text);
		Assert.True(manager.isLevelFailed);
		Assert.False(manager.Controls.activeSelf);
		// Nothing loads 4.5 s after time runs out, but at 5 s "loading" is loaded. levelToLoad
		// stays "level2" because a failed level does not move on.
		Time.Advance(4.5f);
		Assert.Equal(0, manager.TimeLeft);
		Assert.Equal("level1", Application.loadedLevelName);
		Time.Advance(0.5f);
		Assert.Equal("loading", Application.loadedLevelName);
		Assert.Equal("level2", GameManager.levelToLoad);
	}

	[Fact]
	public void CrashCountsOnceAndNotAfterAWin()
	{
		LevelManager manager = Level(30);
		Time.Advance(6);
		// A second crash adds no game. The clock stays at 28 a second later, so a crash stops it.
		manager.crashed();
		manager.crashed();
		Time.Advance(1);
		Assert.Equal("Crashed", manager.decompte.text);
		Assert.False(manager.Controls.activeSelf);
		Assert.Equal(28, manager.TimeLeft);
		Assert.Equal(1, GameManager.NombreDePartie);
		manager = Level(30);
		manager.endGame();
		manager.crashed();
		Assert.Equal("YOU WIN", manager.decompte.text);
		Assert.Equal(1, GameManager.NombreDePartie);
	}

	[Fact]
	public void WinSavesAndMovesOn()
	{
		GameManager.currentLevel = 3;
		LevelManager manager = Level(30);
		manager.endGame();
		// A repeated endGame counts one game. The win saves level3 as 1 and moves the next load to
		// level4.
		manager.endGame();
		Time.Advance(4);
		Assert.Equal(1, GameManager.NombreDePartie);
		Assert.Equal(1, PlayerPrefs.GetInt("level3"));
		Assert.Equal(4, GameManager.currentLevel);
		Assert.Equal("level4", GameManager.levelToLoad);
		Assert.Equal("loading", Application.loadedLevelName);
		// After level 10 the next load is "EndScreen".
		GameManager.currentLevel = 10;
		Level(30).endGame();
		Time.Advance(4);
		Assert.Equal("EndScreen", GameManager.levelToLoad);
		manager = Level(30);
		manager.crashed();
		manager.endGame();
		Assert.Equal("Crashed", manager.decompte.text);
	}

	[Fact]
	public void OtherMessagesRestartNothing()
	{
		LevelManager manager = Level(30);
		// Another message shows the hidden text object again but schedules no load, so six seconds
		// later level1 is still loaded.
		manager.decompte.gameObject.SetActive(false);
		manager.showMessage("Paused");
		Assert.Equal("Paused", manager.decompte.text);
		Assert.True(manager.decompte.gameObject.activeSelf);
		Time.Advance(6);
		Assert.Equal("level1", Application.loadedLevelName);
	}

	/// <summary>
	/// Starts ResizeGUI on a HUD object named like the game's and returns the resized inset of (10,
	/// 20, 100, 50).
	/// </summary>
	static Rect Resized(string name)
	{
		GameObject hud = new GameObject(name);
		hud.AddComponent<GUITexture>().pixelInset = new Rect(10, 20, 100, 50);
		hud.AddComponent<ResizeGUI>().Start();
		return hud.transform.guiTexture.pixelInset;
	}

	[Fact]
	public void Hud()
	{
		Screen.width = 960;
		Screen.height = 720;
		Assert.Equal(new Rect(-480, -360, 960, 720), Resized("Background"));
		// At 960 by 720, Speed's x and width double, y goes from 20 to 45 and height from 50 to
		// 100.
		Assert.Equal(new Rect(20, 45, 200, 100), Resized("Speed"));
	}

	[Fact]
	public void Camera()
	{
		SmoothFollow follow = new GameObject("camera").AddComponent<SmoothFollow>();
		follow.target = new GameObject("car").transform;
		follow.target.position = new Vector3(10, 2, 20);
		follow.target.eulerAngles.y = 90;
		// Gives a deltaTime of 1 s before LateUpdate.
		Time.Advance(1);
		follow.LateUpdate();
		// The target faces +x at (10, 2, 20), so the camera ends 10 behind it on x and 5 above it,
		// turned to yaw 90.
		Assert.Equal(new Vector3(0, 7, 20), follow.transform.position);
		Assert.Equal(90, follow.transform.eulerAngles.y, 3);
		// With no target, LateUpdate leaves the camera where it is.
		follow.target = null;
		follow.transform.position = new Vector3(1, 2, 3);
		follow.LateUpdate();
		Assert.Equal(new Vector3(1, 2, 3), follow.transform.position);
	}
}
