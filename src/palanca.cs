/*
 * When clicked, calls check_open_close with its stored number on every object tagged "puerta",
 * then mirrors itself. init must run first: it finds the manager and the walking node under it,
 * and swaps in the number the manager returns. One child icon can exist at a time; it can be
 * created, checked and destroyed.
 */
using UnityEngine;
public class palanca : MonoBehaviour {
	private bool abierto;
	private int nr_obj;
	private Animator body;
	//botones
	private SpriteRenderer sp_renderer;
	private GameObject boton_actual;
	private GameObject tile_actual;
	private game_manager_bh game_manager;
	private string tipo_boton = "nada";

	public void init(int _nr, int _frame_original){
		nr_obj = _nr;
		game_manager = GameObject.FindGameObjectWithTag ("manager").GetComponent<game_manager_bh> ();
		tile_actual = game_manager.get_nodo_caminata (this.transform.position);
		// Overwrites the raw number set above, so doors are checked against the manager's returned
		// value.
		nr_obj = game_manager.ask_behavior (_nr);
	}

	//botones

	public void crear_boton(string _tipo){
		// While an icon exists, later calls are ignored and the first type stays.
		if(boton_actual == null){
			GameObject _obj = Instantiate (obj_repository_bh.instance.icono_mapa , transform.position , Quaternion.identity) as GameObject;
			_obj.GetComponent<icono_mapa>().init(_tipo,this.gameObject);
			_obj.transform.parent = this.transform;
			boton_actual = _obj;
			tipo_boton = _tipo;
		}
	}

	public bool check_button(){
		if (boton_actual != null) {
			return true;
		}
		return false;
	}

	public void select_from_click(){
		//buscar los objetos que se abren y cierran y ejecturar open close
		foreach(GameObject _objetivo in GameObject.FindGameObjectsWithTag("puerta")){
			_objetivo.GetComponent<puerta_juego_bh>().check_open_close(nr_obj);
		}
		// Negating x flips the sprite on each click, and y and z are reset to 1.
		this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x * -1, 1,1);
	}

	public void romper_boton(){
		if (boton_actual != null) {
			Destroy (boton_actual);
			boton_actual = null;
		}
	}
	
	void Start () {
		sp_renderer = GetComponent<SpriteRenderer> ();
		sp_renderer.sortingLayerName = "objetos";
		sp_renderer.sortingOrder = root.calculate_depth_value(transform.position,0);
	}
	

	void Update () {
	}

}
