using UnityEngine;

/// <summary>
/// Walks the player icon along the chain of world nodes. nodos_mundos holds world n at index n-1.
/// change_mundo, called by a clicked node, sets the destination, and choose_siguiente_nodo picks
/// the adjacent node one step toward it. Update moves toward that node each frame and, on arrival,
/// either stops or picks the next neighbour, so the icon passes through every node in between.
/// </summary>
public class icono_player_bh : MonoBehaviour {

	public GameObject[] nodos_mundos;
	
	GameObject nodo_actual;
	int nodo_destino;
	/// <summary>
	/// indice_actual is the 1-based world number of the targeted node, so
	/// nodos_mundos[indice_actual] is the next node up and [indice_actual - 2] the next node down.
	/// </summary>
	int indice_actual;
	
	float angulo;
	float aux_mov_speed_x;
	float aux_mov_speed_y;

	float x;
	float y;
			
	bool on_target = true;
	float speed_mov = 0.1f;
	float factor_speed_size = 1f;
	float nodo_range_min = 0.01f;
	
	// Use this for initialization
	void Start () {
		transform.position = nodos_mundos[root.mundo_actual -1].transform.position;
		nodo_actual = nodos_mundos[root.mundo_actual -1];
		indice_actual = root.mundo_actual;
		nodo_destino = indice_actual;
		
		x = gameObject.transform.position.x;
		y = gameObject.transform.position.y;
	}
	
	void caminata_directa () {
		// Mathf.Round makes any gap below 0.5 round to 0 and count as arrived, and the movement
		// step is 0.2 units, so the snap is always reached.
		if (Mathf.Round(Mathf.Abs(x - nodo_actual.transform.position.x)) <= nodo_range_min &&
			Mathf.Round(Mathf.Abs(y - nodo_actual.transform.position.y)) <= nodo_range_min) {
			transform.position = nodo_actual.transform.position;
		} else {
			// Gives the angle from target to icon, and the -90 rotation makes sin and -cos point
			// at the target. For example, with the target straight right, atan2 gives 180, the
			// angle becomes 90 and the step is (2, 0).
			angulo = Mathf.Atan2((y - nodo_actual.transform.position.y), (x - nodo_actual.transform.position.x)) * 180 / Mathf.PI;
			angulo -= 90f;
			aux_mov_speed_x = Mathf.Sin(angulo * (Mathf.PI / 180)) * 2f;
			aux_mov_speed_y = Mathf.Cos(angulo * (Mathf.PI / 180)) * 2f  * -1;
			
			x += aux_mov_speed_x * speed_mov * factor_speed_size;
			y += aux_mov_speed_y * speed_mov * factor_speed_size;
			
			transform.position = new Vector3 (x, y, 0);
		}
	}
	
	void choose_siguiente_nodo() {
		if (nodo_destino > indice_actual) {
			nodo_actual = nodos_mundos[indice_actual];
			indice_actual ++;
		} else {
			nodo_actual = nodos_mundos[indice_actual - 2];
			indice_actual --;
		}
	}
	
	public void change_mundo(int _n) {
		// A new destination updates root.mundo_actual at once. A neighbour is picked now only when
		// standing on a node, otherwise the current leg finishes and Update picks from there.
		if (nodo_destino != _n) {
			root.mundo_actual = _n;
			nodo_destino = _n;
			if (on_target == true) {
				choose_siguiente_nodo();
			}
			on_target = false;
		} else {
		
			// Choosing the current destination again jumps the icon straight onto it and resyncs
			// the index and walk coordinates.
			transform.position = nodos_mundos[nodo_destino-1].transform.position;
			on_target = true;

			nodo_actual = nodos_mundos[root.mundo_actual -1];
			indice_actual = root.mundo_actual;
		
			x = gameObject.transform.position.x;
			y = gameObject.transform.position.y;
				
		}
	}

	// Update is called once per frame
	void Update () {
	
		if (on_target == false) {
			
			caminata_directa();
		
			// Exact equality works because caminata_directa assigns the node's position when it
			// snaps.
			if (nodo_actual.transform.position == transform.position) {
				if (nodo_actual == nodos_mundos[nodo_destino-1]) {
					on_target = true;
				} else {
					choose_siguiente_nodo();
				}
			}
			

		}
		
	}
}
