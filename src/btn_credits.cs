/*
 * Spawns the credits object on click, parents it to the main camera and recentres it on the
 * camera's current x and y at depth -20.
 */
using UnityEngine;

public class btn_credits : MonoBehaviour {

	void OnMouseUpAsButton() {
		GameObject _aux = Instantiate (obj_repository_bh.instance.creditos_main, new Vector3(0, 0, -20), Quaternion.identity) as GameObject;		
		_aux.transform.parent = Camera.main.transform;
		
		_aux.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -20);		
	}
	
}
