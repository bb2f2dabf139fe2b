/*
 * Runs the map HUD's player buttons, background and bullet counter. init stores the player count
 * and availability flags, then Start gives each of up to three buttons a character graphic, hides
 * unused buttons and hands this object to every Player-tagged object. change_fondo keeps the
 * background and help icon graphic in step. init must run before Start, because check_iconos reads
 * players_available.
 */
using UnityEngine;

public class hud_juego_mapa : MonoBehaviour {


	public GameObject btn_player1;
	public GameObject btn_player2;
	public GameObject btn_player3;

	public GameObject icono_help;
	public GameObject contador_balas;

	public Sprite[] fondos = new Sprite[3];
	public Sprite[] numeros;

	public SpriteRenderer sp_renderer;
	public SpriteRenderer sp_renderer_balas;

	private bool mono_colocado;
	private bool ninja_colocado;
	private bool sniper_colocado;

	private int cantidad_players = 1;

	private bool [] players_available;

	private bool mouse_over_me;

	private BoxCollider2D colision;


	/// <summary>
	/// Stores the hit result in mouse_over_me as well as returning it; colision is only set by
	/// init.
	/// </summary>
	public bool check_mouse_overlap(float _xx, float _yy) {

		return mouse_over_me = colision.OverlapPoint(new Vector2(_xx,_yy));

	}

	public void init(int _cant_players, int primer_player, bool [] _players_available) {
		cantidad_players = _cant_players;
		players_available = _players_available;

		colision = GetComponent<BoxCollider2D>();

	}//init

	public void change_balas_counter(int _n) {

		
		if (sp_renderer_balas == null) {
			sp_renderer_balas = contador_balas.GetComponent<SpriteRenderer>();
		}

		// A zero count hides the counter. Counts beyond the array reuse the last sprite, so with
		// four numerals a count of 7 shows numeros[3].
		if (_n == 0) {
			sp_renderer_balas.enabled = false;
		
		}else{

			sp_renderer_balas.enabled = true;

			if (_n < numeros.Length) {
				sp_renderer_balas.sprite = numeros[_n];
			}else{
				//sino entra en el array los dejo con el ultimo
				sp_renderer_balas.sprite = numeros[numeros.Length - 1];
			}

		}
	}

	/// <summary>
	/// The flags are inverted: blocking passes false to set_activo and unblocking passes true.
	/// </summary>
	public void block_all_buttons_seleccion() {
		set_block_btn_seleccion(btn_player1, false);
		set_block_btn_seleccion(btn_player2, false);
		set_block_btn_seleccion(btn_player3, false);
	}

	public void unblock_all_buttons_seleccion() {
		set_block_btn_seleccion(btn_player1, true);
		set_block_btn_seleccion(btn_player2, true);
		set_block_btn_seleccion(btn_player3, true);
	}
				
	private void set_block_btn_seleccion(GameObject _obj, bool _estado){
		_obj.GetComponent<btn_player_hud_mapa>().set_activo(_estado);
	}

	private void check_iconos() {

		// Button 1 takes the first available character in order 0, 1, 2, with 2 as the fallback.
		// For example, flags {false, true, true} give it graphic 1 and set ninja_colocado.
		if (!players_available[0]) {

			if (players_available[1]) {
				ninja_colocado = true;
				btn_player1.GetComponent<btn_player_hud_mapa>().init(1,true);
				change_fondo(1);
				
			}else{
				sniper_colocado = true;
				btn_player1.GetComponent<btn_player_hud_mapa>().init(2,true);
				change_fondo(2);
			}

		}else{
			mono_colocado  = true;
			btn_player1.GetComponent<btn_player_hud_mapa>().init(0,true);
			change_fondo(0);
		}

		if (cantidad_players > 1) {

			// Button 2 gets graphic 1 only if that character is available and not already on
			// button 1; otherwise it gets 2.
			if (players_available[1] && !ninja_colocado) {
				btn_player2.GetComponent<btn_player_hud_mapa>().init(1,false);
				
			}else{
				btn_player2.GetComponent<btn_player_hud_mapa>().init(2,false);
			}
		}

		btn_player3.GetComponent<btn_player_hud_mapa>().init(2,false);
		

	}//check iconos


	void Start () {

		start_player_btn();
		set_player_hud();

	}

	private void set_player_hud() {
		GameObject [] objetos;
		
		objetos = GameObject.FindGameObjectsWithTag("Player");
		
		foreach (GameObject obj in objetos) {
			
			obj.GetComponent<player_mapa_bh>().set_hud(gameObject);
		}
	}

	private void start_player_btn() {
		check_iconos();

		if (cantidad_players == 1) {

			btn_player2.SetActive(false);
			btn_player3.SetActive(false);

		} else if (cantidad_players == 2) {
			btn_player3.SetActive(false);

		}
	}

	public void change_selected(GameObject _tar, int _graf) {

		// Every button is cleared before _tar is marked, so only the target ends up selected.
		btn_player1.GetComponent<btn_player_hud_mapa>().set_selected(false);
		btn_player2.GetComponent<btn_player_hud_mapa>().set_selected(false);
		btn_player3.GetComponent<btn_player_hud_mapa>().set_selected(false);

		_tar.GetComponent<btn_player_hud_mapa>().set_selected(true);

		change_fondo(_graf);

	}

	private void change_fondo(int _graf){
		
		
		sp_renderer.sprite = fondos[_graf];
		icono_help.GetComponent<icono_help_mapa>().change_grafic(_graf);
		
		
	}

	void Update () {

	}
}
