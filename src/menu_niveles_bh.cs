using UnityEngine;

/// <summary>
/// Level menu that, once show_me is called, eases its y each frame toward the camera's y minus
/// root.camara_altura minus 1.5. It refreshes its world icon and level nodes whenever
/// root.mundo_actual changes.
/// </summary>
public class menu_niveles_bh : MonoBehaviour {

	bool activo;
	
	public SpriteRenderer icono_mundo_sp_render;
	public Sprite[] icono_mundo_sprites;
	
	GameObject[] nodos_niveles;
	
	/// <summary>
	/// Read from root.mundo_actual when the component is created, and icono_mundo_sprites is
	/// indexed by this world number minus 1.
	/// </summary>
	int mundo = root.mundo_actual;
	
	float speed_y_follow = 16;
	float offset_y = -1.5f;

	// Use this for initialization
	void Start () {
		
		nodos_niveles = GameObject.FindGameObjectsWithTag("nodos_niveles");
		
		icono_mundo_sp_render.sprite = icono_mundo_sprites[mundo - 1];
		
	}
	
	public void show_me() {
		activo = true;
	}
	
	void change_mundo() {
		mundo = root.mundo_actual;
		
		icono_mundo_sp_render.sprite = icono_mundo_sprites[mundo - 1];
		
		
		foreach (GameObject _aux in nodos_niveles) {
			_aux.GetComponent<nodo_nivel_bh>().init();
		}
	}
	
	
	void Update () {
		
		if (activo) {
			// Moves 1/16 of the remaining gap each frame, so a gap of 3.2 gives a first step of
			// 0.2 and the approach slows as it closes.
			transform.position = transform.position + new Vector3 (0, (-transform.position.y + Camera.main.transform.position.y - root.camara_altura + offset_y) / speed_y_follow, 0);
		
			if (mundo != root.mundo_actual) {
				change_mundo();
			}
		}

	
	}

}
