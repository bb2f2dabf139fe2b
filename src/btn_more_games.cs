/*
 * Forwards a click released over this object to root.more_games, and the other mouse handlers are
 * empty.
 */
using UnityEngine;

public class btn_more_games : MonoBehaviour {

	public bool mouse_over;
	
	public GameObject hider;
	public BoxCollider2D deteccion_mouse;
	
	void OnMouseDown(){
	}
	
	void OnMouseUpAsButton() {
		root.more_games();
	}
	
	void Update() {
		if (root.check_full_version()) {
		}
	}

	
	void OnMouseEnter() {
	}

	void OnMouseExit() {
		//nada
	}
	

}
