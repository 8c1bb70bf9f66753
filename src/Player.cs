/*
 * On first run only, seeds PlayerPrefs with one unlocked character and one unlocked level for each
 * of three characters; the key check leaves saved progress untouched later.
 */
using UnityEngine;

public class Player
{
	public Player()
	{
		if (!PlayerPrefs.HasKey("UnlockedCharacters"))
		{
			PlayerPrefs.SetInt("UnlockedCharacters", 1);
			PlayerPrefs.SetInt("UnlockedLevelsCharacter1", 1);
			PlayerPrefs.SetInt("UnlockedLevelsCharacter2", 1);
			PlayerPrefs.SetInt("UnlockedLevelsCharacter3", 1);
		}
	}
}
