/*
 * Runs the board for UIGame: Start builds a shuffled map of paired types through UIGame, AddScore
 * and DisplayText keep the score and saved item counts on their texts, and CheckMapCurrent looks
 * for a pair that can be eaten, shuffling when none exists and starting the next board when no
 * tile is left. Awake publishes the instance as instan before Start, which relies on UIGame.instan
 * being already set.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour {
	public static GameController instan;
	public int typeEnemyMax = 6;
	public int typePlay;
	public float timeDisplayWay = 0.3f;
	public TMPro.TextMeshPro tex_Combo;
	[SerializeField]
	int row = 8;
	[SerializeField]
	int colum = 6;
	[SerializeField]
	List<Sprite> lis_SprPikachu = new List<Sprite> ();
	[SerializeField]
	List<Sprite> lis_BGPikachu = new List<Sprite> ();
	[SerializeField]
	TMPro.TextMeshPro tex_Score;
	[SerializeField]
	TMPro.TextMeshPro tex_ItemFind;
	[SerializeField]
	TMPro.TextMeshPro tex_ItemRefresh;
	[SerializeField]
	Color col_Suggest = Color.green;
	int score;
	/// <summary>
	/// The pair last coloured by a suggestion, kept so PateColorWhileObjSuggest can turn it white
	/// again.
	/// </summary>
	List<GameObject> lis_ObjSuggest = new List<GameObject> ();

	public GameObject parentPikachu { get { return UIGame.instan.obj_ParentPikachu; } }
	public GameObject parentWay { get { return UIGame.instan.obj_ParentWay; } }

	void Awake ()
	{
		instan = this;
	}
	void Start ()
	{
		CreatMapNew ();
		DisplayText ();
	}
	void CreatMapNew ()
	{
		UIGame.instan.SetSprite (lis_SprPikachu, lis_BGPikachu);
		UIGame.instan.DisplayMapPikachu (CreatMap.instan.CreatMapPikachu (row, colum, typeEnemyMax), row, colum);
	}
	public void AddScore (int number)
	{
		score += number;
		DisplayText ();
		// Only a gain above scoreIncrease (10) counts as a combo: AddScore(20) shows Combo +20.
		if (number > SpecialParameters.scoreIncrease) {
			tex_Combo.text = "Combo +" + number;
			tex_Combo.transform.localScale = new Vector2 (1, 1);
		}
	}
	public void DisplayText ()
	{
		tex_Score.text = string.Empty + score;
		tex_ItemFind.text = string.Empty + SaveGame.GetNumberItemFind ();
		tex_ItemRefresh.text = string.Empty + SaveGame.GetNumberItemRefesh ();
	}
	public void OffObjChosed (List<GameObject> lis_Obj)
	{
		foreach (GameObject obj in lis_Obj) {
			obj.SetActive (false);
		}
	}
	/// <summary>
	/// Checks only the inner points of a path, skipping its two ends, which are the tiles
	/// themselves; any active tile found there gives false.
	/// </summary>
	public bool CheckLisPosMove (List<Vector3> lis_Point)
	{
		GameObject objCheck;
		bool checkBug = false;
		for (int i = 1; i < lis_Point.Count - 1; i++) {
			objCheck = CreatMap.instan.FindObjByPos (GameController.instan.parentPikachu, lis_Point [i]);
			if (objCheck != null) {
				checkBug = true;
				print ("ObjPikachuOn: " + objCheck);
				return false;
			}
		}
		print ("Bug " + checkBug);
		return true;
	}
	List<GameObject> GetLisObjOn (GameObject parent)
	{
		List<GameObject> lis_Obj = new List<GameObject> ();
		for (int i = 0; i < parent.transform.childCount; i++) {
			if (parent.transform.GetChild (i).gameObject.activeSelf) {
				lis_Obj.Add (parent.transform.GetChild (i).gameObject);
			}
		}
		return lis_Obj;
	}
	/// <summary>
	/// Looks for a pair that can be eaten; with show it is coloured and remembered. With no pair
	/// the tiles are shuffled until one exists; with no tile left the next board comes, in the
	/// next typePlay.
	/// </summary>
	public void CheckMapCurrent (GameObject parent, bool show)
	{
		List<GameObject> lis_Obj = GetLisObjOn (parent);
		if (lis_Obj.Count == 0) {
			print ("Het map -> map moi");
			Destroy (parentPikachu);
			Destroy (UIGame.instan.obj_ParentPikachuOff);
			Destroy (parentWay);
			// Cycles typePlay through 1 to 8: 3 becomes 4, 8 becomes 1.
			typePlay = typePlay % 8 + 1;
			CreatMapNew ();
			return;
		}
		// Tries every pair once, i before j, and stops at the first that CheckCanEat joins.
		for (int i = 0; i < lis_Obj.Count; i++) {
			for (int j = i + 1; j < lis_Obj.Count; j++) {
				if (CreatMap.instan.CheckCanEat (lis_Obj [i], lis_Obj [j], parent) != null) {
					if (show) {
						lis_ObjSuggest = new List<GameObject> { lis_Obj [i], lis_Obj [j] };
						UIGame.instan.ChangColor (lis_ObjSuggest, col_Suggest, false);
					}
					return;
				}
			}
		}
		print ("Khong con cap nao -> doi vi tri");
		ChangPositionMap (parent);
		// Checks again after the shuffle; this repeats, one call deeper each time, until a pair
		// exists.
		CheckMapCurrent (parent, show);
	}
	public void FindCanEat ()
	{
		CheckMapCurrent (parentPikachu, true);
	}
	public void PateColorWhileObjSuggest ()
	{
		UIGame.instan.ChangColor (lis_ObjSuggest, SpecialParameters.col_While, false);
		lis_ObjSuggest.Clear ();
	}
	/// <summary>
	/// Shuffles the types (names and sprites) among the active tiles; positions stay.
	/// </summary>
	public void ChangPositionMap (GameObject parent)
	{
		List<GameObject> lis_Obj = GetLisObjOn (parent);
		// Each tile's name must be its type number, since it is parsed back as an int here.
		List<int> lis_Type = lis_Obj.ConvertAll (obj => int.Parse (obj.name));
		CreatMap.Shuffle (lis_Type);
		for (int i = 0; i < lis_Obj.Count; i++) {
			lis_Obj [i].name = string.Empty + lis_Type [i];
			lis_Obj [i].GetComponent<SpriteRenderer> ().sprite = lis_SprPikachu [lis_Type [i]];
		}
	}
}
