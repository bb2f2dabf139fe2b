/*
 * On click, shows the loading overlay and reloads the "juego" scene.
 */
using UnityEngine;

public class btn_reset_mapa : MonoBehaviour {

	void OnMouseUpAsButton()
	{
		root.add_loading_screen(); 
		Application.LoadLevel("juego");
	}
}
