/*
 * Sets up one level node from shared root state. Start caches both sprite renderers and calls
 * init, which computes a global level index, shows stars and medal from root's arrays, picks the
 * locked, done or next sprite and sets puedo_jugar. A click then either goes to the purchase scene
 * or stores the level in root and loads the game scene.
 */
using UnityEngine;

public class nodo_nivel_bh : MonoBehaviour {

	public int nivel;
	
	int estrellas;
	int medallas;
	int nivel_real;
	
	public Animator animador;
	
	bool puedo_jugar;
	
	
	public GameObject[] graf_estrellas;
	
	public GameObject medalla;
	public Sprite medalla_hard;
	public Sprite medalla_hardcore;
	public Sprite nivel_bloqueado;
	public Sprite nivel_echo;
	public Sprite nivel_siguiente;
	
	public GameObject diamante;
	
	SpriteRenderer medal_sp_renderer;
	
	SpriteRenderer sp_renderer;
	
	void busca_estrellas_y_medalla () {
		
		estrellas = root.estrellas[nivel_real];
		medallas = root.medallas[nivel_real];
		
		// Shows the first estrellas graphics and hides the rest; 2 stars over 3 graphics enables
		// indexes 0 and 1.
		for (int i = 0; i < graf_estrellas.Length; i++) {
			
			if (i < estrellas) {
				graf_estrellas[i].SetActive(true);
			} else {
				graf_estrellas[i].SetActive(false);
			}
			
		}
		
		if (medallas == 2) {
			medal_sp_renderer.enabled = true;
			medal_sp_renderer.sprite = medalla_hardcore;
			
		} else if (medallas == 1) {
			medal_sp_renderer.enabled = true;
			medal_sp_renderer.sprite = medalla_hard;
		} else {
			medal_sp_renderer.enabled = false;
		}
	}
	
	void habilitar_nivel() {
		puedo_jugar = true;
	}
	
	void desabilitar_nivel() {
		puedo_jugar = false;
	}
	
	void verifica_nivel_completado() {
		transform.localScale = new Vector3(1f,1f,1f);
		
		// Any world below root.mundo is fully done and playable whatever the level number.
		if (root.mundo > root.mundo_actual) {
			
			habilitar_nivel();
			
			sp_renderer.sprite = nivel_echo;
			animador.enabled = false;
			
		} else if (root.nivel < this.nivel) { // este es un nivel bloqueado
			
			sp_renderer.sprite = nivel_bloqueado;
			animador.enabled = false;
			desabilitar_nivel();
			
		} else {
			
			habilitar_nivel();
			
			if (root.nivel == this.nivel) {
				
				sp_renderer.sprite = nivel_siguiente;
				animador.enabled = true;
				
			} else {
				
				sp_renderer.sprite = nivel_echo;
				animador.enabled = false;
			
			}
			
		}
	}
	
	public void init () {
		// Global zero-based index: with 10 levels per world, world 2 level 3 gives 1*10+3-1 = 12.
		nivel_real = (root.mundo_actual - 1) * root.nivel_max_per_mundo + nivel - 1;
		busca_estrellas_y_medalla();
		verifica_nivel_completado();
		
		// diamante sits on the current level's node; in other worlds it is parked off-screen at x
		// -30.
		if (root.mundo_actual == root.mundo) {
			if (root.nivel == nivel) {
				diamante.transform.position = gameObject.transform.position;
			}
		} else {
		
			diamante.transform.position = new Vector3(-30, 0, 0);
		
		}
	}
	
	// Use this for initialization
	void Start () {
		
		medal_sp_renderer = medalla.GetComponent<SpriteRenderer>();
		sp_renderer = gameObject.GetComponent<SpriteRenderer>();
		init();
		
	}
	
	void OnMouseEnter() {
		if (puedo_jugar == true) {
		}
	}
	
	void OnMouseUpAsButton() {
		
		// Without the full version every world past the first goes to the purchase scene, even for
		// unlocked levels.
		if (!root.check_full_version() && root.mundo_actual > 1) {
			Application.LoadLevel("buy_game");
		} else if (puedo_jugar == true) {
			root.nivel_actual = nivel;
			root.nivel_real = nivel_real;
			root.add_loading_screen();
			Application.LoadLevel("juego");
		}
		
	}

}
