/*
 * On click, shows the loading screen and loads the main_menu scene.
 */
using UnityEngine;

public class btn_exit_mapa : MonoBehaviour {

	void OnMouseUpAsButton()
	{
		root.add_loading_screen();
		Application.LoadLevel("main_menu");
	}
}
