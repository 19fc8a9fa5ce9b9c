using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour {
	public static UIButton instan;
	[SerializeField]
	List<Sprite> lis_SprFeatureGamePlay = new List<Sprite> ();
	// Tile backgrounds: 0 normal, 1 selected.
	[SerializeField]
	List<Sprite> lis_SprPikachu = new List<Sprite> ();
	void Awake ()
	{
		instan = this;
	}
	public void ChangSprite (List<GameObject> lis_Obj, TypeButton type, bool isReturn, int index)
	{
		foreach (GameObject obj in lis_Obj) {
			ChangSprite (obj, type, isReturn, index);
		}
	}
	/// <summary>
	/// Sets the background (child 0) to the sprite of that type at index. With isReturn the old
	/// sprite comes back after SpecialParameters.timeReturn.
	/// </summary>
	public void ChangSprite (GameObject obj, TypeButton type, bool isReturn, int index)
	{
		SpriteRenderer spriteRen = obj.transform.GetChild (0).GetComponent<SpriteRenderer> ();
		Sprite spriteOld = spriteRen.sprite;
		spriteRen.sprite = (type == TypeButton.bg_Pikachu ? lis_SprPikachu : lis_SprFeatureGamePlay) [index];
		if (isReturn) {
			StartCoroutine (ReturnSprite (spriteRen, spriteOld));
		}
	}
	IEnumerator ReturnSprite (SpriteRenderer spriteRen, Sprite spriteOld)
	{
		yield return new WaitForSeconds (SpecialParameters.timeReturn);
		spriteRen.sprite = spriteOld;
	}
}
