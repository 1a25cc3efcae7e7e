/*
 * Shared PlayerPrefs key for the unlocked mission count, used by every script that reads or writes
 * it.
 */
using UnityEngine;

public static class StringManager
{
	public static string UnlockLevelCount = "UnlockLevelCount";
}
