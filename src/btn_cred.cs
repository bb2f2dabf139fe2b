/*
 * Loads the "credits" scene when a click is released over this object.
 */
using UnityEngine;

public class btn_cred : MonoBehaviour {

	public bool mouse_over;

	void OnMouseDown(){
	}
	
	void OnMouseUpAsButton() {
		Application.LoadLevel("credits");
	}
	
	void OnMouseEnter() {
	}

	void OnMouseExit() {
	}
	

}
