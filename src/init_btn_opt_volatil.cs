using UnityEngine;

/// <summary>
/// Pins the object near the top-left of the camera view, offset from the camera centre by
/// -root.camara_ancho and +root.camara_altura and moved 0.5 inward. It is repositioned whenever
/// root reports an aspect change.
/// </summary>
public class init_btn_opt_volatil : MonoBehaviour {

	float offset_y = 0.5f;
	float offset_x = 0.5f;

	void Start () {
		
		transform.position = Camera.main.transform.position + new Vector3(-root.camara_ancho + offset_x, root.camara_altura - offset_y, 10f);
		
		// A deactivated object gets no Update calls until something reactivates it.
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(root.check_aspect_ratio_change()) {
			transform.position = Camera.main.transform.position + new Vector3(-root.camara_ancho + offset_x, root.camara_altura - offset_y, 10f);
		}
	}
}
