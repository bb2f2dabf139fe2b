/*
 * Loads the main_menu scene when a mouse press is released over this object's collider.
 */
using UnityEngine;

public class btn_back : MonoBehaviour {
	public bool mouse_over;

	void OnMouseDown () {
	}
	
	void OnMouseUpAsButton () {
		Application.LoadLevel("main_menu");
	}
	
	void OnMouseEnter () {
	}
	
	void OnMouseExit () {
	}
}
