/*
 * Holds a list of tile objects and nothing else.
 */
using System.Collections.Generic;
using UnityEngine;

public class PikachuLine
{
	public List<GameObject> lis_PikachuLine = new List<GameObject>();
}
