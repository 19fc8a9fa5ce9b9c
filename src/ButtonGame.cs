/*
 * Turns left mouse clicks into game actions by raycasting through every camera and branching on
 * the name of the collider that was hit. Replay, home and share work at any time. Pause and
 * closing the shop are throttled by a 0.2 s real-time window. Refresh, find, shop and tile picks
 * run only while Time.timeScale is nonzero. Tile picks collect in lis_ObjClick until two are held;
 * CreatMap then checks for a path between them, and a match adds score with a combo bonus.
 * ClearLisObj resets the highlight sprites and empties the selection whenever an action ends it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ButtonGame : MonoBehaviour {
	[SerializeField]
	GameObject shopItem;
	[SerializeField]
	TMPro.TextMeshPro tex_ItemResetInShop;
	[SerializeField]
	TMPro.TextMeshPro tex_ItemSharchInShop;
	[SerializeField]
	GameObject obj_PauseGame;
	List<GameObject> lis_ObjClick = new List<GameObject> ();
	/// <summary>
	/// This is static, so any code can turn off all click handling here; while it is false, Update
	/// ignores clicks.
	/// </summary>
	public static bool isClickButton=true;
	/// <summary>
	/// ChosePikachu reads this field, so it holds the collider from the raycast in the current loop
	/// step.
	/// </summary>
	RaycastHit hit;
	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			if(isClickButton){
				bool isHitCollider = false;
				// Each camera casts its own ray, so one click can fire an action once for every
				// camera whose ray hits a collider.
				for(int ncam = 0; ncam < Camera.allCameras.Length ; ncam++){
					var cam = Camera.allCameras[ncam];
					var ray = cam.ScreenPointToRay (Input.mousePosition);
					if (Physics.Raycast (ray, out hit)) {
						isHitCollider = true;
						string name = hit.collider.gameObject.name;
						GameObject objClick = hit.collider.gameObject;
						// This runs before any name check, so every hit calls it, even a hit on
						// something that is not a button.
						GameController.instan.PateColorWhileObjSuggest ();
						if (name == NameButtonInGame.Replay) {
							SoundController.instan.PlaySound(TypeOnOffSound.SoundSingle,GetAudioClip.instan.clip_Select);
							// Time.timeScale carries over across scene loads, so it is reset here;
							// otherwise a paused game would reload frozen.
							Time.timeScale = 1;
							print ("Choi lai");
							Application.LoadLevel("PlayGame");
							return;
						} else if(name == NameButtonInGame.BackHome){
							SoundController.instan.PlaySound(TypeOnOffSound.SoundSingle,GetAudioClip.instan.clip_Select);
							Application.LoadLevel("StartGame");
						} else if(name == NameButtonInGame.B_Share){
							SoundController.instan.PlaySound(TypeOnOffSound.SoundSingle,GetAudioClip.instan.clip_Select);
							AdController.instan.Share();
						} else{
							// realtimeSinceStartup keeps advancing while timeScale is 0, so the
							// throttle also works when paused. For example, a click at 10.0 s sets
							// the limit to 10.2 s, so a second pause click at 10.1 s is not
							// handled as a toggle.
							if (Time.realtimeSinceStartup > timeClickPause) {
								if(name == NameButtonInGame.PauseGame || name == NameButtonInGame.OffShopItem){
									GameController.instan.DisplayText();
									SoundController.instan.PlaySound(TypeOnOffSound.SoundSingle,GetAudioClip.instan.clip_Select);
									shopItem.SetActive(false);
									ChosePauseGame (objClick);
									if(Time.timeScale == 0){
										obj_PauseGame.SetActive(true);
									}else{
										obj_PauseGame.SetActive(false);
									}
									timeClickPause = Time.realtimeSinceStartup + 0.2f;
									// continue moves on to the next camera, so this click cannot
									// reach the timeScale branch below, which the toggle may just
									// have reopened.
									continue;
								}
							}
							if (Time.timeScale != 0) {
								if (name == NameButtonInGame.ChangePositionMap) {
									SoundController.instan.PlaySound(TypeOnOffSound.SoundSingle,GetAudioClip.instan.clip_Select);
									ChoseButtonRefresh (objClick);
								} else if (name == NameButtonInGame.FindPikachuCanEat) {
									SoundController.instan.PlaySound(TypeOnOffSound.SoundSingle,GetAudioClip.instan.clip_Select);
									ChoseButtonFind (objClick);
								} else if(name == NameButtonInGame.ShopItem){
									SoundController.instan.PlaySound(TypeOnOffSound.SoundSingle,GetAudioClip.instan.clip_Select);
									tex_ItemResetInShop.text = string.Empty + SaveGame.GetNumberItemRefesh();
									tex_ItemSharchInShop.text = string.Empty + SaveGame.GetNumberItemFind();
									shopItem.SetActive(true);
									// The shop opens through ChosePauseGame, which pauses the game
									// because timeScale is nonzero at this point.
									ChosePauseGame (objClick);
								} else{
									try{
										// Only names that parse to 1 through typeEnemyMax count as
										// tiles; with typeEnemyMax 20, "7" selects and "25" is
										// ignored. A name that does not parse throws and ends up
										// in the catch.
										if (int.Parse (name) >= 1 && int.Parse (name) <= GameController.instan.typeEnemyMax) {
											SoundController.instan.PlaySound(TypeOnOffSound.SoundSingle,GetAudioClip.instan.clip_Select);
											ChosePikachu (objClick);
										} 
									}catch {
										print("dang ko o che do choi game -> ko duoc click linh tinh");
									}
								}
							}
						}
					}
				}
				if (!isHitCollider) {
					// A click that misses every collider in every camera deselects the current tiles.
					ClearLisObj (lis_ObjClick);
				}
			}
		}
	}
	/// <summary>
	/// If the game is running, every tile under parentPikachu is scaled toward zero and timeScale
	/// becomes 0. If it is paused, the tiles are scaled back and timeScale becomes 1. In both cases
	/// the current selection is dropped.
	/// </summary>
	void ChosePauseGame(GameObject objClick)
	{
		GameObject parentObj = GameController.instan.parentPikachu;
		if (Time.timeScale != 0) {
			
			for (int i = 0; i < parentObj.transform.childCount; i++) {
				UICommon.instan.ScaleDegree (parentObj.transform.GetChild (i).gameObject, UIGame.instan.speedScale, new Vector2 (0, 0), UIGame.instan.v2_ScaleObjPikachu);
			}
			Time.timeScale = 0;
		} else {
			for (int i = 0; i < parentObj.transform.childCount; i++) {
				UICommon.instan.ScaleObjAuto (parentObj.transform.GetChild(i).gameObject, UIGame.instan.speedScale, UIGame.instan.v2_ScaleMaxPikachu, UIGame.instan.v2_ScaleObjPikachu, 1000f);
			}
			Time.timeScale = 1;

		}
		ClearLisObj (lis_ObjClick);
	}
	void ChoseButtonFind (GameObject objClick)
	{
		// One find item is spent only when the count is positive; otherwise the out-of-items popup
		// is shown and the selection is kept.
		if (SaveGame.GetNumberItemFind () > 0) {
			SaveGame.AddNumberItemFind (-1);
			GameController.instan.DisplayText ();
			UIButton.instan.ChangSprite (objClick, TypeButton.bg_FeatureGamePlay, true, 0);
			GameController.instan.FindCanEat ();
			ClearLisObj (lis_ObjClick);
		} else {
			PopupController.instan.DisplayPobup (TypeText.str_EndItem);
		}
	}
	void ChoseButtonRefresh (GameObject objClick)
	{
		// Same item rule as ChoseButtonFind, but this spends a refresh item and rearranges the
		// tile positions instead.
		if (SaveGame.GetNumberItemRefesh () > 0) {
			SaveGame.AddNumberItemRefresh (-1);
			GameController.instan.DisplayText ();
			UIButton.instan.ChangSprite (objClick, TypeButton.bg_FeatureGamePlay, true, 0);
			GameController.instan.ChangPositionMap (GameController.instan.parentPikachu);
			ClearLisObj (lis_ObjClick);
		} else {
			PopupController.instan.DisplayPobup (TypeText.str_EndItem);
		}
	}
	void ChosePikachu (GameObject objClick)
	{
		UIButton.instan.ChangSprite (objClick, TypeButton.bg_Pikachu, false, 1);
		if (lis_ObjClick == null) {
			lis_ObjClick.Add (hit.collider.gameObject);
		} else if (!lis_ObjClick.Contains (objClick)) {
			lis_ObjClick.Add (hit.collider.gameObject);
		}
		if (lis_ObjClick.Count == 2) {
			// CheckCanEat returns either a list of points or null.
			List<Vector3> lis_Way = CreatMap.instan.CheckCanEat (lis_ObjClick [0], lis_ObjClick [1], GameController.instan.parentPikachu);
			if (lis_Way != null) {
				SoundController.instan.PlaySound(TypeOnOffSound.SoundSingle,GetAudioClip.instan.clip_ChoseRightPikachu);
				// The first point is overwritten with the first tile's position, and the second
				// tile's position is appended, so the drawn path links both tiles.
				lis_Way [0] = lis_ObjClick [0].transform.localPosition;
				lis_Way.Add (lis_ObjClick [1].transform.localPosition);
				if (GameController.instan.CheckLisPosMove (lis_Way)) {
					UIGame.instan.DisPlayWay (lis_Way, GameController.instan.parentWay, GameController.instan.timeDisplayWay);
					GameController.instan.OffObjChosed (lis_ObjClick);
					TimeEatContinue ();
					UIGame.instan.TypePlay (lis_ObjClick, GameController.instan.typePlay);
					ClearLisObj (lis_ObjClick);
				} else {
					SoundController.instan.PlaySound(TypeOnOffSound.SoundSingle,GetAudioClip.instan.clip_WrongPikachu);
					// After the clear, re-adding objClick makes the second click the start of a
					// new pair.
					ClearLisObj (lis_ObjClick);
					lis_ObjClick.Add (objClick);
					UIButton.instan.ChangSprite (objClick, TypeButton.bg_Pikachu, false, 1);
				}
			} else {
				SoundController.instan.PlaySound(TypeOnOffSound.SoundSingle,GetAudioClip.instan.clip_WrongPikachu);
				ClearLisObj (lis_ObjClick);
				lis_ObjClick.Add (objClick);
				UIButton.instan.ChangSprite (objClick, TypeButton.bg_Pikachu, false, 1);
			}
		}
	}
	float timeClickPause;
	float timeEatOld;
	int commbo;
	/// <summary>
	/// An eat within timeEatCombo seconds of the previous one increases commbo; a slower eat resets
	/// it to 0. With scoreIncrease 10, three quick eats score 10, 11 and 12.
	/// </summary>
	void TimeEatContinue ()
	{
		if (Time.time - timeEatOld < SpecialParameters.timeEatCombo) {
			commbo++;
			// Cancelling first means only one OffTextCombo is pending, timed from the latest combo
			// eat.
			CancelInvoke ("OffTextCombo");
			Invoke ("OffTextCombo", SpecialParameters.timeEatCombo);
		} else {
			commbo = 0;
		}
		GameController.instan.AddScore (SpecialParameters.scoreIncrease + commbo);
		timeEatOld = Time.time;
	}
	void OffTextCombo ()
	{
		UICommon.instan.ScaleDegree (GameController.instan.tex_Combo.gameObject, UIGame.instan.speedScale, new Vector2 (0, 0), new Vector2 (1, 1));
	}
	void ClearLisObj (List<GameObject> lis_obj)
	{
		// Sprites are reset only when something is selected, but the list is cleared in every
		// case.
		if (lis_obj.Count > 0) {
			UIButton.instan.ChangSprite (lis_obj, TypeButton.bg_Pikachu, false, 0);
		}
		lis_obj.Clear ();
	}
}
