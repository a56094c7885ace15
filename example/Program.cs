// Plays the engine's part: builds a level, starts it and runs frames of 0.02 s (see README).
using System;
using System.Linq;
using UnityEngine;

// A second argument picks the level, so "3" sets currentLevel 3 and levelToLoad "level3"; the
// first argument is read later as "win" or "crash".
if (args.Length > 1)
{
	GameManager.currentLevel = int.Parse(args[1]);
	GameManager.levelToLoad = "level" + args[1];
}
// Set before ResizeGUI.Start runs below; at 960 by 720 the tests expect Background's inset to
// cover the whole screen.
Screen.width = 960;
Screen.height = 720;
LevelManager manager = new GameObject("LevelManager").AddComponent<LevelManager>();
manager.decompte = new GameObject("decompte").AddComponent<TextMesh>();
manager.GUITimeLeft = new GameObject("GUITimeLeft").AddComponent<TextMesh>();
manager.Controls = new GameObject("Controls");
manager.pausePanel = new GameObject("pausePanel");
manager.car = new GameObject("car");
manager.TimeLeft = 15;
Transform car = manager.car.transform;
SmoothFollow follow = new GameObject("Main Camera").AddComponent<SmoothFollow>();
follow.target = car;
manager.Start();
foreach (string name in new[] { "Background", "Speed" })
{
	GameObject hud = new GameObject(name);
	GUITexture texture = hud.AddComponent<GUITexture>();
	texture.pixelInset = new Rect(-240, -160, 480, 320);
	hud.AddComponent<ResizeGUI>().Start();
	Console.WriteLine($"{name}: {texture.pixelInset}");
}
// Runs until a LoadLevel call sets loadedLevelName, or for at most 3000 frames, which is 60 s at
// 0.02 s each.
for (int frame = 1; Application.loadedLevelName == null && frame <= 3000; frame++)
{
	Time.Advance(0.02f);
	if (manager.gameStarted)
	{
		// Once started, the car turns 0.2 degrees a frame and moves 0.3 along its heading (sin y,
		// 0, cos y), so at yaw 90 it gains 0.3 on x; a full circle takes 1800 frames.
		car.eulerAngles.y += 0.2f;
		car.position = car.position - Quaternion.Euler(0, car.eulerAngles.y, 0) * Vector3.forward * -0.3f;
	}
	// Called after the car has moved, as the engine calls LateUpdate after Update.
	follow.LateUpdate();
	if (frame == 500 && args.FirstOrDefault() == "win")
	{
		manager.endGame();
	}
	if (frame == 500 && args.FirstOrDefault() == "crash")
	{
		manager.crashed();
	}
	// Every 50 frames is once a simulated second.
	if (frame % 50 == 0)
	{
		Console.WriteLine($"{frame / 50} s: '{manager.decompte.text}' {(manager.decompte.gameObject.activeSelf ? "shown" : "hidden")}, clock {manager.GUITimeLeft.text}, car {Show(car.position)}, camera {Show(follow.transform.position)}");
	}
}
Console.WriteLine($"loaded {Application.loadedLevelName}, currentLevel {GameManager.currentLevel}, levelToLoad {GameManager.levelToLoad}, games {GameManager.NombreDePartie}");
Console.WriteLine("saved levels 1 to 10: " + string.Concat(Enumerable.Range(1, 10).Select(i => PlayerPrefs.GetInt("level" + i))));

static string Show(Vector3 v)
{
	return $"({v.x:F1}, {v.y:F1}, {v.z:F1})";
}
