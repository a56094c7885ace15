/*
 * Runs one level on Unity timers: a countdown, then a clock each second, then a win, crash or
 * time-out ending. Start starts decomptefunc, which at zero shows GO, sets gameStarted and starts
 * Clock. The flags levelfinished, isLevelFailed and isLevelFinished stop a second ending from
 * running. Each ending waits via InvokeRepeating, and the called method cancels itself so it runs
 * once. GameManager's static fields carry progress and the next scene name into the "loading"
 * scene.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelManager : MonoBehaviour
{
	public GameObject car;

	public bool gameStarted;

	public TextMesh decompte;

	/// <summary>
	/// Decremented before display, so 4 shows 3, 2, 1 and then GO, one second apart.
	/// </summary>
	public int decompteTime = 4;

	public bool levelfinished;

	public TextMesh GUITimeLeft;

	public int TimeLeft;

	public bool isLevelFailed;

	public GameObject Controls;

	public bool isLevelFinished;

	public GameObject pausePanel;

	public virtual void Start()
	{
		// Physics runs at a fixed 50 steps per second.
		Time.fixedDeltaTime = 1f / 50;
		gameStarted = false;
		pausePanel.gameObject.SetActive(false);
		InvokeRepeating("decomptefunc", 1, 1);
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void decomptefunc()
	{
		decompteTime--;
		if (decompteTime == 0)
		{
			decompte.text = "GO";
			gameStarted = true;
			// Stops the countdown; the label hides one second after GO and Clock ticks each second
			// from then on.
			CancelInvoke("decomptefunc");
			InvokeRepeating("hideDecompte", 1, 1);
			Debug.Log("GO GO GO ");
			InvokeRepeating("Clock", 1, 1);
		}
		else
		{
			decompte.text = decompteTime.ToString();
		}
	}
	
	public virtual void hideDecompte()
	{
		Debug.Log("GhideDecompte ");
		decompte.gameObject.SetActive(false);
		CancelInvoke("hideDecompte");
	}
	
	public virtual void endGame()
	{
		// Ignores a win once the level is finished or failed.
		if (!levelfinished && !isLevelFailed && !isLevelFinished)
		{
			GameManager.NombreDePartie++;
			isLevelFinished = true;
			gameStarted = false;
			decompte.gameObject.SetActive(true);
			decompte.text = "YOU WIN";
			Debug.Log("endGame");
			// Waits 4 seconds before goToNextLevel, which cancels itself after one run.
			InvokeRepeating("goToNextLevel", 4, 1);
		}
	}
	
	public virtual void goToNextLevel()
	{
		levelfinished = true;
		// Marks the finished level as 1 and saves before currentLevel moves on.
		GameManager.level[GameManager.currentLevel] = 1;
		GameManager.saveProgress();
		GameManager.currentLevel++;
		// Finishing level 10 makes currentLevel 11, which loads EndScreen instead of "level11".
		if (GameManager.currentLevel == 11)
		{
			GameManager.levelToLoad = "EndScreen";
			Application.LoadLevel("loading");
		}
		else
		{
			GameManager.levelToLoad = "level" + GameManager.currentLevel;
			Application.LoadLevel("loading");
		}
		CancelInvoke("goToNextLevel");
	}
	
	public virtual void showMessage(string st)
	{
		GameManager.NombreDePartie++;
		decompte.gameObject.SetActive(true);
		decompte.text = st;
		// Only these two messages restart the level after 5 seconds.
		if (st == "Time's Up")
		{
			InvokeRepeating("restartLevel", 5, 1);
		}
		if (st == "Crashed")
		{
			InvokeRepeating("restartLevel", 5, 1);
		}
	}
	
	public virtual void restartLevel()
	{
		CancelInvoke("restartLevel");
		// Leaves GameManager.levelToLoad unchanged.
		Application.LoadLevel("loading");
	}
	
	public virtual void crashed()
	{
		if (!isLevelFailed && !isLevelFinished)
		{
			isLevelFailed = true;
			showMessage("Crashed");
			gameStarted = false;
			Controls.gameObject.SetActive(false);
			CancelInvoke("Clock");
		}
	}
	
	public virtual void Clock()
	{
		TimeLeft--;
		GUITimeLeft.text = TimeLeft.ToString();
		// Decrements before the check, so a TimeLeft of 60 fails on the 60th tick unless the level
		// is already won.
		if (TimeLeft <= 0 && !isLevelFinished)
		{
			isLevelFailed = true;
			showMessage("Time's Up");
			gameStarted = false;
			CancelInvoke("Clock");
			Controls.gameObject.SetActive(false);
		}
	}
}
