using System.Collections.Generic;
using UnityEngine;

public class CreatMap
{
	public static CreatMap instan = new CreatMap ();
	// The map value of a cell with no tile.
	public const int n = 0;

	/// <summary>
	/// A new map[row, colum]: the border ring empty, the other cells in pairs of types 1 to
	/// typeEnemyMax, shuffled. (row - 2) * (colum - 2) must be even.
	/// </summary>
	public int[,] CreatMapPikachu (int row, int colum, int typeEnemyMax)
	{
		List<int> lis_Type = new List<int> ();
		for (int i = 0; i < (row - 2) * (colum - 2); i++) {
			lis_Type.Add (i / 2 % typeEnemyMax + 1);
		}
		Shuffle (lis_Type);
		int[,] map = new int[row, colum];
		for (int i = 1; i < row - 1; i++) {
			for (int j = 1; j < colum - 1; j++) {
				map [i, j] = lis_Type [(i - 1) * (colum - 2) + j - 1];
			}
		}
		return map;
	}

	public static void Shuffle (List<int> lis_Value)
	{
		for (int i = lis_Value.Count - 1; i > 0; i--) {
			int k = Random.Range (0, i + 1);
			int value = lis_Value [i];
			lis_Value [i] = lis_Value [k];
			lis_Value [k] = value;
		}
	}

	/// <summary>
	/// The active child of parent at localPos (x and y within epsilon), else null.
	/// </summary>
	public GameObject FindObjByPos (GameObject parent, Vector3 localPos)
	{
		for (int i = 0; i < parent.transform.childCount; i++) {
			GameObject obj = parent.transform.GetChild (i).gameObject;
			if (obj.activeSelf && Mathf.Abs (obj.transform.localPosition.x - localPos.x) <= SpecialParameters.epsilon
				&& Mathf.Abs (obj.transform.localPosition.y - localPos.y) <= SpecialParameters.epsilon) {
				return obj;
			}
		}
		return null;
	}

	/// <summary>
	/// Null unless a and b have the same type and a path of at most three straight segments joins
	/// them through empty cells inside the border ring. Else the shortest such path: a's position,
	/// then each turn, without b.
	/// </summary>
	public List<Vector3> CheckCanEat (GameObject a, GameObject b, GameObject parent)
	{
		if (a.name != b.name) {
			return null;
		}
		Vector2 dis = UIGame.instan.v2_DisPikachu;
		int row = Mathf.RoundToInt (UIGame.instan.height / dis.y) + 1;
		int colum = Mathf.RoundToInt (UIGame.instan.width / dis.x) + 1;
		int rA = Mathf.RoundToInt (a.transform.localPosition.y / dis.y), cA = Mathf.RoundToInt (a.transform.localPosition.x / dis.x);
		int rB = Mathf.RoundToInt (b.transform.localPosition.y / dis.y), cB = Mathf.RoundToInt (b.transform.localPosition.x / dis.x);
		List<Vector3> lis_Way = null;
		int lengthMin = int.MaxValue;
		// The first turn lies in a's row (then the path goes along a column to b's row) or in a's
		// column (then along a row to b's column); a turn on a or b means fewer turns.
		for (int k = 0; k < row + colum; k++) {
			int r1 = k < colum ? rA : k - colum, c1 = k < colum ? k : cA;
			int r2 = k < colum ? rB : r1, c2 = k < colum ? c1 : cB;
			int length = Mathf.RoundToInt (Mathf.Abs (r1 - rA) + Mathf.Abs (c1 - cA) + Mathf.Abs (r2 - r1) + Mathf.Abs (c2 - c1) + Mathf.Abs (rB - r2) + Mathf.Abs (cB - c2));
			if (length < lengthMin && IsEmptyLine (parent, a, b, rA, cA, r1, c1, dis) && IsEmptyLine (parent, a, b, r1, c1, r2, c2, dis)
				&& IsEmptyLine (parent, a, b, r2, c2, rB, cB, dis)) {
				lengthMin = length;
				lis_Way = new List<Vector3> { a.transform.localPosition };
				foreach (Vector3 pos in new Vector3[] { new Vector2 (c1 * dis.x, r1 * dis.y), new Vector2 (c2 * dis.x, r2 * dis.y) }) {
					if ((pos - lis_Way [lis_Way.Count - 1]).magnitude > SpecialParameters.epsilon
						&& (pos - b.transform.localPosition).magnitude > SpecialParameters.epsilon) {
						lis_Way.Add (pos);
					}
				}
			}
		}
		return lis_Way;
	}

	// True when every cell from (r1, c1) to (r2, c2), a straight line, is empty or is a or b.
	bool IsEmptyLine (GameObject parent, GameObject a, GameObject b, int r1, int c1, int r2, int c2, Vector2 dis)
	{
		int steps = Mathf.RoundToInt (Mathf.Abs (r2 - r1) + Mathf.Abs (c2 - c1));
		for (int i = 0; i <= steps; i++) {
			int r = r1 + (r2 > r1 ? i : r2 < r1 ? -i : 0), c = c1 + (c2 > c1 ? i : c2 < c1 ? -i : 0);
			GameObject obj = FindObjByPos (parent, new Vector2 (c * dis.x, r * dis.y));
			if (obj != null && obj != a && obj != b) {
				return false;
			}
		}
		return true;
	}
}
