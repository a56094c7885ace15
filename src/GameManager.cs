using System;
using UnityEngine;

[Serializable]
public class GameManager : MonoBehaviour
{
	public static int NombreDePartie;

	// One entry a level, 1 once finished; levels run 1 to 10, so index 0 is unused.
	public static int[] level = new int[11];

	public static int currentLevel = 1;

	public static string levelToLoad = "level1";

	public static void saveProgress()
	{
		for (int i = 1; i <= 10; i++)
		{
			PlayerPrefs.SetInt("level" + i, level[i]);
		}
	}
}
