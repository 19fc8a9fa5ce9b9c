using UnityEngine;

public class SpecialParameters
{
	// Two quick matches within this many seconds make a combo.
	public static float timeEatCombo = 3f;
	public static int scoreIncrease = 10;
	// A tile moved by two cells at speedMoveWhenEatPikachu arrives before this time is up.
	public static float timeWaitPikachuOff = 0.3f;
	public static float speedMoveWhenEatPikachu = 12f;
	public static float epsilon = 0.01f;
	public static float timeReturn = 0.2f;
	public static Color col_While = Color.white;
}
