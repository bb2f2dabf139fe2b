/*
 * Fades out the main-menu objects and then hands over to the world map. start_hide sets a flag,
 * and each frame Update lowers every listed object's sprite alpha by 0.1. Once any object reaches
 * zero it is destroyed, the world nodes are shown and initialised, the camera's drop is started,
 * and this object destroys itself.
 */
using UnityEngine;

public class esconde_elementos_main_menu : MonoBehaviour {

	bool esconder_y_borrar;
	bool elementos_escondidos;
	bool destruir;
	
	public GameObject[] lista_objetos;

	public void start_hide () {
		esconder_y_borrar = true;
	}

	void borrar_todo() {
		esconder_y_borrar = true;
	}

	// Use this for initialization
	void Start () {
		music_manager.play_music("musica_intro");
	}

	// Update is called once per frame
	void Update () {
		if (esconder_y_borrar && !elementos_escondidos) {
			hide_elements();
		}
	}
	
	void hide_elements () {
		foreach(GameObject _aux in lista_objetos) {
			
			// Only the first SpriteRenderer of each listed object is faded, so each one needs at
			// least one.
			SpriteRenderer[] _aux_sp_render = _aux.GetComponents<SpriteRenderer>();
			Color _color = _aux_sp_render[0].color;
			_color.a -= 0.1f;
			_aux_sp_render[0].color = _color;
			
			if (_color.a <= 0.0f) {
				Destroy(_aux);
				destruir = true;
			}
		}
		
		// end_hide runs in the same frame an object is destroyed, and the destroyed holder stops
		// this Update from running again.
		if (destruir) {
			end_hide();
		}
	}

	void muestra_nodos () {
		// FindGameObjectsWithTag returns only active objects, which is why nodes hide their
		// renderer and collider at start instead of being deactivated.
		GameObject[] aux_lista = GameObject.FindGameObjectsWithTag("nodo_mundo");
		
		foreach (GameObject _aux2 in aux_lista) {
			_aux2.SetActive(true);
			_aux2.GetComponent<nodo_mundo_sc>().init();
		}
	}
	
	void inicia_camara() {
		Camera.main.GetComponent<camara_lvl_select>().start_caida();
	}
	
	void end_hide () {
		muestra_nodos();
		inicia_camara();
		Destroy(gameObject);
	}

}
