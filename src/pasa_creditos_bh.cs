using UnityEngine;

public class pasa_creditos_bh : MonoBehaviour {

	float y;
	float y_min;
	float max_y = 9;

	float speed = 0.01f;

	// Use this for initialization
	void Start () {
		
		y = transform.position.y;
		y_min = y;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		y += speed;
		
		if (y > max_y) {
			y = y_min;
		}
		
		transform.position = new Vector3 (0, y, 0);
		
	}
}
