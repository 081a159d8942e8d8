// Stand-in for the PlayerPrefsX script: a bool array kept in PlayerPrefs as one string of 0s and 1s.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	// A new array of pLength times pDefault when none is stored.
	public static bool[] GetBoolArray(string pKey, bool pDefault, int pLength)
	{
		string stored = PlayerPrefs.GetString(pKey, null);
		return stored == null ? Enumerable.Repeat(pDefault, pLength).ToArray() : stored.Select(c => c == '1').ToArray();
	}

	public static void SetBoolArray(string pKey, bool[] pArray)
	{
		PlayerPrefs.SetString(pKey, new string(pArray.Select(b => b ? '1' : '0').ToArray()));
	}
}
