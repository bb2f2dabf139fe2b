/*
 * Starts hiding the main menu on click, disabling its own collider first so the hide cannot be
 * started again.
 */
using UnityEngine;

public class btn_play : MonoBehaviour {

	public bool mouse_over;
	
	public GameObject hider;
	public BoxCollider2D deteccion_mouse;
	
	void OnMouseDown(){
	}
	
	void OnMouseUpAsButton() {
		deteccion_mouse.enabled = false;
		
		hider.GetComponent<esconde_elementos_main_menu>().start_hide();
	}
	
	// Use this for initialization
	void Start() {
	
		// root.ya_mostro_intro is static, so the first Start only sets it and waits for a click,
		// while every later Start skips the menu by simulating the click.
		if (root.ya_mostro_intro == false) {
			root.ya_mostro_intro = true;
		} else {
			OnMouseUpAsButton();
		}
		
	}
	
	void OnMouseEnter() {
	}

	void OnMouseExit() {
	}
	

}
