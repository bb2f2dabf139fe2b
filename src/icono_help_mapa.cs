/*
 * Controls a clickable help icon with three sprite renderers that can swap among three sprite
 * sets, and opens the help screen with the last chosen type when clicked.
 */
using UnityEngine;

public class icono_help_mapa : MonoBehaviour {

	public SpriteRenderer[] sp_renderer  = new SpriteRenderer[3];

	public Sprite[] sp_1 = new Sprite[3];
	public Sprite[] sp_2 = new Sprite[3];
	public Sprite[] sp_3 = new Sprite[3];


	private int tipo = 1;

	void Start () {
	
	}

	private void hide_elements() {
		foreach (SpriteRenderer _sp in sp_renderer) {
			_sp.enabled = false;

		}
	}

	private void show_elements() {
		foreach (SpriteRenderer _sp in sp_renderer) {
			_sp.enabled = true;
			
		}
	}
	
	public void change_grafic (int _tipo) {
		
		show_elements();

		tipo = _tipo;	
		int _i = 0;

		// _tipo values 0, 1 and 2 select sp_1, sp_2 and sp_3; any other value keeps sp_1 but is
		// still stored in tipo.
		Sprite[] _sprites = sp_1;

		if ( _tipo == 0 ) {	
				_sprites = sp_1;
		} 
		
		if ( _tipo == 1 ) {
			_sprites = sp_2;
		}
		
		if ( _tipo == 2 ) {
			_sprites = sp_3;
		}
			
		

		
		// Renderer i receives sprite i, so each set needs at least as many sprites as there are
		// renderers.
		foreach (SpriteRenderer _sp in sp_renderer) {
			_sp.sprite = _sprites[_i];
			_i++;
		}
		
	}
	

	void OnMouseUpAsButton() {

		add_help();
	}

	private void add_help() {
		// Sets the manager's pause flag, then parents the help screen to the camera at −12 on z.
		GameObject.FindGameObjectWithTag("manager").GetComponent<game_manager_bh>().set_pause_opt(true);
		GameObject aux_screen = Instantiate(obj_repository_bh.instance.help_screen);
		aux_screen.transform.parent = Camera.main.transform;		
		aux_screen.transform.position = Camera.main.transform.position + new Vector3(0.0f,0.0f,-12.0f);	
		aux_screen.GetComponent<help_screen_bh>().init(tipo);
	}
}
