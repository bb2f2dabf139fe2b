/*
 * Quits the application when a mouse press is released over this object's collider.
 */
using UnityEngine;

public class exit_game : MonoBehaviour {
	
	void OnMouseDown () {
	}
	
	void OnMouseUpAsButton () {
		Application.Quit();
	}
	
	void OnMouseEnter () {
	}
	
	void OnMouseExit () {
	}
}
