/*
 * On click, opens the in-game options panel on the camera and sets the manager's options pause.
 */
using UnityEngine;

public class btn_options_ingame : MonoBehaviour {

	void OnMouseUpAsButton()
	{
		GameObject option_sc = Instantiate(obj_repository_bh.instance.options_mapa, new Vector3(0,0,-20), Quaternion.identity) as GameObject;
		option_sc.transform.parent = Camera.main.transform;
		// Set after parenting, so the panel centres on the camera's current x and y.
		option_sc.transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,-20);
		GameObject.FindGameObjectWithTag("manager").GetComponent<game_manager_bh>().set_pause_opt(true);
	}
}
