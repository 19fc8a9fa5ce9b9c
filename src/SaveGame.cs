/*
 * Keeps the item counts in PlayerPrefs; a count never saved reads as 3, and each Add method writes
 * the read count plus number, so a negative number spends items.
 */
using UnityEngine;

public class SaveGame
{
	// A new save starts with this many of each item.
	const int numberItemStart = 3;

	public static int GetNumberItemRefesh ()
	{
		return PlayerPrefs.GetInt ("ItemRefresh", numberItemStart);
	}
	public static int GetNumberItemFind ()
	{
		return PlayerPrefs.GetInt ("ItemFind", numberItemStart);
	}
	public static void AddNumberItemRefresh (int number)
	{
		PlayerPrefs.SetInt ("ItemRefresh", GetNumberItemRefesh () + number);
	}
	public static void AddNumberItemFind (int number)
	{
		PlayerPrefs.SetInt ("ItemFind", GetNumberItemFind () + number);
	}
}
