/*
 * Shows one popup text for timeDisplay seconds: DisplayPobup takes the text at the TypeText
 * value's index, shows the panel and schedules OffPopup, cancelling a pending hide first so a
 * repeat restarts the wait.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupController : MonoBehaviour {
	public static PopupController instan;
	[SerializeField]
	GameObject obj_Popup;
	[SerializeField]
	TMPro.TextMeshPro tex_Popup;
	// The text of each TypeText, in the enum's order.
	[SerializeField]
	List<string> lis_Text = new List<string> ();
	[SerializeField]
	float timeDisplay = 2f;
	void Awake ()
	{
		instan = this;
	}
	public void DisplayPobup (TypeText type)
	{
		tex_Popup.text = lis_Text [(int)type];
		obj_Popup.SetActive (true);
		CancelInvoke ("OffPopup");
		Invoke ("OffPopup", timeDisplay);
	}
	void OffPopup ()
	{
		obj_Popup.SetActive (false);
	}
}
