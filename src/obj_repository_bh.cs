/*
 * Holds the prefabs, effect templates, animator controllers and sprites that the game scripts
 * reach through the static instance; the example host fills these public fields, many of them by
 * reflection over their names and types.
 */
using UnityEngine;

public class obj_repository_bh : MonoBehaviour {

	public static obj_repository_bh instance = null;

	//pantallas y menus
	public GameObject creditos_main;
	public GameObject options_main;
	public GameObject options_mapa;
	public GameObject loading_screen;
	public GameObject help_screen;
	public GameObject hud_mapa;
	public GameObject cartel_win;
	public GameObject cartel_lose;

	//objetos del mapa
	public GameObject enemigo_mapa;
	public GameObject cierra_mapa;
	public GameObject nodo_caminata_mapa;
	public GameObject tile_juego;
	public GameObject agua_anim;
	public GameObject agua_anim_clift;
	public GameObject casa_mapa;
	public GameObject player_mapa;
	public GameObject palanca_mapa;
	public GameObject puerta_mapa;
	public GameObject obj_movil_mapa;
	public GameObject icono_mapa;

	//efectos
	public GameObject eff_flecha_camina;
	public GameObject eff_bala;
	public GameObject eff_estrella;
	public GameObject eff_warp;
	public GameObject eff_pared_grande;
	public GameObject eff_mecha_barril;
	public GameObject eff_exp_barril;
	public GameObject eff_ene_muerte;

	//animaciones de personajes
	public RuntimeAnimatorController anim_ninja;
	public RuntimeAnimatorController anim_sniper;

	//graficos
	public Sprite caja_vacia;
	public Sprite area_vision;
	public Sprite area_escucha;
	public Sprite area_debug;
	public Sprite[] tile_piso1;
	public Sprite[] tile_piso2;
	public Sprite[] tile_piso3;
	public Sprite[] tile_objetos;
	public Sprite[] tile_objetos_moviles;

	/// <summary>
	/// The first instance to wake becomes the shared one and is kept across scene loads; a later
	/// copy destroys its own object, so the first one's fields stay in use.
	/// </summary>
	void Awake(){
		if(instance != null && instance != this)
		{
			GameObject.Destroy(gameObject);
			return;
		}
		instance = this;
		GameObject.DontDestroyOnLoad(gameObject);
	}
}
