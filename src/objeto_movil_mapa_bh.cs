/*
 * Drives one movable map object (plain, ice, fire, teleport, TNT, colour or breakable block)
 * standing on the walking grid, keeping the cell under it blocked. A push needs
 * check_direccion_empuje to set direccion, then accion_delay("empuja") picks the next cell, blocks
 * it and adds the object to the game manager's movement list. Update steps it there each frame,
 * frees the old cell, keeps sliding on slippery floor or for ice, and checks colour cells that
 * open doors. Clicks on its icon go through select_from_click, and lit TNT counts down per frame
 * before exploding; exploding and breaking free the object's cells before destroying it.
 */
using UnityEngine;

public class objeto_movil_mapa_bh : MonoBehaviour {
	private SpriteRenderer sp_renderer;
	private Sprite _sprite;
	private bool puede_ser_empujado;
	private bool es_orb_teleport;
	private bool es_dummy_teleport;
	private bool es_tnt_explosivo;
	private bool es_tnt_mecha;
	private bool encendido;
	private bool bloque_hielo;
	private bool bloque_fuego;
	private bool esta_patinando;
	private bool es_rompible;
	private int bloque_color;
	/// <summary>
	/// Frames counted down by check_timer_mecha once lit; encender_con_explosion shortens it to 10.
	/// </summary>
	private int tiempo_encendido = 180; //6 segundos en client terreno
	//comunicacion
	private int direccion;
	private GameObject tile_actual;
	private GameObject tile_siguiente;
	private GameObject tile_destino;
	//para botones
	private string tipo_boton = "nada";
	private GameObject boton_actual;
	//algoritmos y animaciones

	private float speed_movement = root.alto_tile / 20f;
	private float rango_minimo;
	
	private game_manager_bh game_manager;

	public void init(int _tipo){
		sp_renderer = GetComponent<SpriteRenderer> ();
		sp_renderer.sortingOrder = root.calculate_depth_value (transform.position, 0);
		sp_renderer.sortingLayerName = "objetos";
		// A tenth of a step; closer than this the position jumps straight onto the target.
		rango_minimo = speed_movement / 10f;
		game_manager = GameObject.FindGameObjectWithTag ("manager").GetComponent<game_manager_bh> ();
		tile_actual = this.get_nodo (this.transform.position.x,this.transform.position.y);

		// Types 114 and up are breakable only and never pushable, and their sprite index is
		// shifted down by 2. Lower types take a sprite only when the index is in range, and each
		// of them is pushable, with the extra flags set below.
		if(_tipo >= 114){
			es_rompible = true;
			_sprite = obj_repository_bh.instance.tile_objetos[_tipo-2]; //RESTAR 2 PARA CONTROLAR ORDEN DE SPRITE x_X
		}else{
			if (_tipo < obj_repository_bh.instance.tile_objetos_moviles.Length)
				_sprite = obj_repository_bh.instance.tile_objetos_moviles [_tipo];
			switch (_tipo) {
				case 0 :
					puede_ser_empujado = true;
					break;
				case 1 :
					bloque_hielo = true;
					puede_ser_empujado = true;
					break;
				case 2 :
					bloque_fuego = true;
					puede_ser_empujado = true;
					break;
				case 3 :
					es_dummy_teleport = true;
					puede_ser_empujado = true;
					break;
				case 4 :
					es_orb_teleport = true;
					puede_ser_empujado = true;
					break;
				case 5 :
					es_tnt_explosivo = true;
					puede_ser_empujado = true;
					break;
				case 6 :
					es_tnt_explosivo = true;
					es_tnt_mecha = true;
					puede_ser_empujado = true;
					break;
				case 7 :
					bloque_color = 1;
					puede_ser_empujado = true;
					break;
				case 8 :
					bloque_color = 2;
					puede_ser_empujado = true;
					break;
				case 9 :
					bloque_color = 3;
					puede_ser_empujado = true;
					break;
				case 10 :
					bloque_color = 4;
					puede_ser_empujado = true;
					break;
				default:
					puede_ser_empujado = true;
					break;
			}
		}
			if (_sprite != null) {
				sp_renderer.sprite = _sprite;
			}
		// The starting cell stays blocked and opaque for others until the object leaves or is
		// destroyed.
		block_camino (tile_actual);

	}

	public bool get_mecha(){
		return es_tnt_mecha;
	}

	public bool get_explosivo(){
		return es_tnt_explosivo;
	}

	public bool get_teleport_dummy(){
		return es_dummy_teleport;
	}

	public bool get_teleport_orb(){
		return es_orb_teleport;
	}

	public bool get_rompible(){
		return es_rompible;
	}

	public int get_bloque_color(){
		return bloque_color;
	}

	private GameObject get_nodo(float _x, float _y){
		int[] _pos = root.position_to_grid (_x,_y);
		return game_manager.get_nodo_caminata (_pos [0],_pos [1]);
	}

	/************************************
	 * 
	 * PARA ENCENDER VISION Y MOVIMIENTO
	 * 
	 ***********************************/

	private void render_movement(){
		// Runs only while a destination exists; any icon is removed as soon as movement starts.
		// Each axis is stepped on its own, so the already aligned axis stays put.
		if (tile_destino != null) {
			romper_boton();
			float _x_destino = tile_destino.transform.position.x;
			float _y_destino = tile_destino.transform.position.y;
			float _x = transform.position.x;
			float _y = transform.position.y;
			_x = get_paso_movimiento (_x, _x_destino);
			_y = get_paso_movimiento (_y, _y_destino);

			change_position (new Vector3 (_x, _y, 0));

			// Equality is reached because get_paso_movimiento snaps each coordinate exactly onto
			// the target. The old cell is freed before tile_actual changes, and vision is
			// refreshed after both.
			if (tile_destino.transform.position == transform.position) {
				unblock_camino (tile_actual);
				check_continuacion_hielo(tile_actual, tile_destino);
				tile_actual = tile_destino;
				tile_destino = null;
				refresh_vision ();
				// A sliding object looks for the next cell in the same direction right away;
				// otherwise it leaves the movement list.
				if (esta_patinando){
					get_siguiente_tile ();
				}else{
					game_manager.remove_movimiento (this.gameObject);
				}
				check_tile_color();
			}

		}

	}

	/// <summary>
	/// A colour block resting on a cell of the same non-zero colour locks that cell's push flags,
	/// so it can no longer be pushed off it, and every door is asked to check this cell's number.
	/// </summary>
	private void check_tile_color(){
		nodo_caminata_bh _tile = tile_actual.GetComponent<nodo_caminata_bh> (); 
		if (_tile.get_tipo_color () == bloque_color && bloque_color != 0) {
			_tile.blockea_bloque_color();
			_tile.abre_puerta();
		}
	}

	private void refresh_vision(){
		game_manager.refresh_vision ();
	}
	//verificacion

	//1 izquierda
	//2 derecha
	//3 arriba
	//4 abajo
	private void get_siguiente_tile (){
		Vector3 _siguiente_pos = this.transform.position; 
		switch (direccion) {
		case 1:
			_siguiente_pos = new Vector3(-1 * root.ancho_tile,0,0) + transform.position;
			break;
		case 2:
			_siguiente_pos = new Vector3(1 * root.ancho_tile,0,0) + transform.position;
			break;
		case 3:
			_siguiente_pos = new Vector3(0,1 * root.alto_tile,0) + transform.position;
			break;
		case 4:
			_siguiente_pos = new Vector3(0,-1 * root.alto_tile,0) + transform.position;
			break;
		default:
			_siguiente_pos = this.transform.position;
			break;
		}

		tile_siguiente = get_nodo (_siguiente_pos.x,_siguiente_pos.y);
		// get_no_caminable_obj_movil gives false only for free pushable floor; the destination is
		// blocked at once so nothing else enters it during the move.
		if (!get_nodo_caminable (tile_siguiente)) {
			game_manager.add_movimiento (this.gameObject);
			tile_destino = tile_siguiente;
			block_camino(tile_destino);
			music_manager.play_sound (music_repository.music_box.fx_arrastra);
		}else{
			game_manager.remove_movimiento (this.gameObject);
		}

	}

	/// <summary>
	/// Reads tile_siguiente rather than the argument; its only caller passes that same node.
	/// </summary>
	private bool get_nodo_caminable(GameObject _nodo){
		bool _estado = tile_siguiente.GetComponent<nodo_caminata_bh> ().get_no_caminable_obj_movil();
		return _estado;
	}

	private void unblock_camino(GameObject _nodo){
		_nodo.GetComponent<nodo_caminata_bh> ().set_pared_obj_movil (false);
	}

	private void block_camino(GameObject _nodo){
		_nodo.GetComponent<nodo_caminata_bh> ().set_pared_obj_movil (true);
	}

	private void block_camino_teleport(bool _estado){
		tile_actual.GetComponent<nodo_caminata_bh> ().set_pared_obj_movil (_estado);
	}

	private void change_position(Vector3 _newpos){
		transform.position = _newpos;
	}

	/// <summary>
	/// Example with step 0.05 and snap 0.005: going from 0 to 1 it adds 0.05 per call, and once the
	/// gap is under 0.005 it returns exactly 1.
	/// </summary>
	private float get_paso_movimiento(float _pos_actual,float _pos_destino){
		if (_pos_actual != _pos_destino) {
			if (Mathf.Abs (_pos_actual - _pos_destino) < rango_minimo) {
				_pos_actual = _pos_destino;
			} else if (_pos_actual > _pos_destino) {
				_pos_actual = _pos_actual - speed_movement;
			} else {
				_pos_actual = _pos_actual + speed_movement;
			}
		}
		return _pos_actual;
	}

	/// <summary>
	/// Only one icon exists at a time; parented to this object it follows it, and its type decides
	/// what select_from_click does.
	/// </summary>
	public void crear_boton(string _tipo){
		if(boton_actual == null){
			GameObject _obj = Instantiate (obj_repository_bh.instance.icono_mapa , transform.position , Quaternion.identity) as GameObject;
			_obj.GetComponent<icono_mapa>().init(_tipo,this.gameObject);
			_obj.transform.parent = this.transform;
			boton_actual = _obj;
			tipo_boton = _tipo;
		}
	}

	public void romper_boton(){
		if (boton_actual != null) {
			Destroy (boton_actual);
			boton_actual = null;
		}

	}

	public bool check_button(){
		if (boton_actual != null) {
			return true;
		}
		return false;
	}

	private void check_continuacion_hielo(GameObject _tile_anterior, GameObject _tile_actual){
		bool[] _empujable = _tile_actual.GetComponent<nodo_caminata_bh> ().get_tipo_piso_empujable ();
		// Sliding continues when the reached cell is slippery, or always for an ice block.
		if(_empujable[0] || bloque_hielo){
			esta_patinando = true;
		}else{
			esta_patinando = false;
		}
	}

	/// <summary>
	/// The first cell is the one under this object: its push flags must allow the direction away
	/// from the player, and the next cell must be pushable floor. Example: player to the right, so
	/// the target is the left cell, flag 4 is needed and direccion becomes 1. A vertical offset
	/// overrides a horizontal one, and direccion may be set even when false is returned for an
	/// unpushable type.
	/// </summary>
	public bool check_direccion_empuje(GameObject _player){
		GameObject _tile_player = get_nodo(this.transform.position.x,this.transform.position.y);
		GameObject _tile_direccion = _tile_player;
		bool _estado_direccion = false;
		bool[] _interactivos = _tile_player.GetComponent<nodo_caminata_bh> ().get_tipo_piso_empujable ();
		//0 resbaloso 1 up 2 down 3 der 4 izq
		bool _estado_confirmado = false;
		float _xp = _player.transform.position.x;
		float _yp = _player.transform.position.y;
		float _xt = _tile_player.transform.position.x;
		float _yt = _tile_player.transform.position.y;
		float _tolerancia = 0.01f;
		string _modificado = "nada";
		if (Mathf.Abs (_xp - _xt) > _tolerancia) {
			if (_xp > _xt) {//izquierda
				_tile_direccion = get_nodo (_xt - root.ancho_tile, _yt);
				_modificado = "izq";
			}
			if (_xp < _xt) {//derecha
				_tile_direccion = get_nodo (_xt + root.ancho_tile, _yt);
				_modificado = "der";
			}
		}
		if (Mathf.Abs (_yp - _yt) > _tolerancia) {
			if (_yp > _yt) {//down
				_tile_direccion = get_nodo (_xt, _yt - root.alto_tile);
				_modificado = "down";
			}
			if (_yp < _yt) {//up
				_tile_direccion = get_nodo (_xt, _yt + root.alto_tile);
				_modificado = "up";
			}
		}
		_estado_direccion = _tile_direccion.GetComponent<nodo_caminata_bh> ().get_es_superficie_empujable ();
		switch (_modificado) {
		case "der":
			if (_interactivos [3] && _estado_direccion){
				direccion = 2;
				_estado_confirmado = true;
			}
				break;
		case "izq":
			if (_interactivos [4] && _estado_direccion){
				direccion = 1;
				_estado_confirmado = true;
			}
				break;
		case "up":
			if (_interactivos [1] && _estado_direccion){
				direccion = 3;
				_estado_confirmado = true;
			}
				break;
		case "down":
			if (_interactivos [2] && _estado_direccion){
				direccion = 4;
				_estado_confirmado = true;
			}
				break;
		}
		if (!puede_ser_empujado) {
			return false;
		}
		return _estado_confirmado;
	}

	/// <summary>
	/// The icon is removed before any action is taken.
	/// </summary>
	public void select_from_click(){
		GameObject _player = game_manager.get_player ();
		romper_boton ();
		switch (tipo_boton) {
			case "empuja" :
				_player.GetComponent<player_mapa_bh>().accionar(tipo_boton,this.gameObject);
				break;
			case "romper" :
				_player.GetComponent<player_mapa_bh>().accionar(tipo_boton,this.gameObject);
				break;
			case "mecha" :
				encender();
				break;
			case "teleport_swich" : // teleport dummy
				_player.GetComponent<player_mapa_bh>().teleport_swich(this.gameObject);
				break;
			case "teleport" : // teleport orb
				GameObject _nodo_orb = this.get_teleport_orb_node(_player);
				if (_nodo_orb != null)
					_player.GetComponent<player_mapa_bh>().teleport(_nodo_orb.transform.position);
				break;
		}
	}

	/// <summary>
	/// Returns the cell beside the orb on the player's side, vertical offset first, or null when
	/// the player is on the orb's spot or the game manager says the player cannot walk there.
	/// </summary>
	public GameObject get_teleport_orb_node(GameObject _player){
		GameObject _tile_orb = null;
		float _x = transform.position.x;
		float _y = transform.position.y;
		float _px = _player.transform.position.x;
		float _py = _player.transform.position.y;
		float _tolerancia = 0.01f;

		if (Mathf.Abs (_px - _x) > _tolerancia) {
			if (_px > _x) {//derecha
				_tile_orb = get_nodo (_x + root.ancho_tile, _y);		
			}
			if (_px < _x) {//izquierda
				_tile_orb = get_nodo (_x - root.ancho_tile, _y);		
			}
		}
		if (Mathf.Abs (_py - _y) > _tolerancia) {
			if (_py > _y) {//up
				_tile_orb = get_nodo (_x, _y + root.alto_tile);		
			}
			if (_py < _y) {//down
				_tile_orb = get_nodo (_x, _y - root.alto_tile);		
			}
		}

		if (_tile_orb != null) {
			if(!this.game_manager.get_nodo_es_caminable(_player,_tile_orb,"player"))
				_tile_orb = null;
		}
		return _tile_orb;
	}


	public void accion_delay(string _tipo){
		switch (_tipo) {
		case "empuja":
			get_siguiente_tile();
			break;
		case "romper":
			game_manager.crear_fx_reciclable(this.transform.position,obj_repository_bh.instance.eff_pared_grande);
			music_manager.play_sound (music_repository.music_box.fx_romper);
			destruir();//se quita de ESTE nodo luego de simular el golpe
			break;

		}
	}

	/// <summary>
	/// Only a fuse barrel shows the fuse effect and sound. Both TNT flags are cleared, so get_mecha
	/// and get_explosivo report false once lit.
	/// </summary>
	private void encender(){
		if (es_tnt_mecha) {
			game_manager.crear_fx_reciclable(this.transform.position + new Vector3(0.05f,0.15f,0f),obj_repository_bh.instance.eff_mecha_barril,this.gameObject);
			music_manager.play_sound (music_repository.music_box.fx_mecha);
		}
		es_tnt_mecha = false;
		es_tnt_explosivo = false;
		encendido = true;
	}

	/// <summary>
	/// Clearing es_tnt_mecha first skips the fuse effect and sound, and the 10-frame timer makes it
	/// go off soon.
	/// </summary>
	public void encender_con_explosion(){
		tiempo_encendido = 10;
		es_tnt_mecha = false;
		encender ();
	}

	private void check_timer_mecha(){
		if (encendido) {
			tiempo_encendido --;
			if(tiempo_encendido <= 0)
				explotar();
		}
	}

	/// <summary>
	/// Two blast effects, the second turned 90 degrees; the game manager checks around this
	/// position before the object is destroyed.
	/// </summary>
	public void explotar(){
		game_manager.crear_fx_reciclable (transform.position, obj_repository_bh.instance.eff_exp_barril);
		game_manager.crear_fx_reciclable (transform.position, obj_repository_bh.instance.eff_exp_barril, Quaternion.Euler(0,0,90));
		encendido = false;
		game_manager.check_explosion_tnt (transform.position);
		music_manager.play_sound (music_repository.music_box.fx_expl);
		destruir ();
	}

	/// <summary>
	/// The old cell is released before moving and the new one blocked afterwards, so only one cell
	/// stays blocked.
	/// </summary>
	public void teleport(Vector3 _posi){
		block_camino_teleport (false);
		transform.position = _posi;
		tile_actual = this.get_nodo(this.transform.position.x,this.transform.position.y);
		block_camino_teleport (true);
		refresh_vision ();
	}

	private void set_orderDibujo(){
		sp_renderer.sortingOrder = root.calculate_depth_value (transform.position, 0);
	}

	/// <summary>
	/// Mid-move the destination cell is freed too and the object is dropped from the movement list
	/// before it is destroyed.
	/// </summary>
	private void destruir(){
		//refrescar matrix pared destruible bb!!
		tile_actual.GetComponent<nodo_caminata_bh>().set_pared_obj_movil(false);
		if (tile_destino != null) {
			unblock_camino (tile_destino);
			game_manager.remove_movimiento (this.gameObject);
		}
		refresh_vision ();
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Sorting order is updated from the current position first, then the move step, then the fuse
	/// timer.
	/// </summary>
	void Update () {
		this.set_orderDibujo ();
		this.render_movement ();
		this.check_timer_mecha ();
	}


}
