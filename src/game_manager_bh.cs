/*
 * Reads a level's map text from Resources, splits it into semicolon-separated sections of
 * comma-separated cell codes, and builds the scene from them. The sections become walk nodes, tile
 * layers, house walls, enemies and then the HUD. Start runs this in a fixed order: select_map
 * reads the text and header, check_level parses and builds, then come the mission text, the music
 * and an optional help screen. While any object is in the sliding list, the HUD's selection
 * buttons stay blocked.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class game_manager_bh : MonoBehaviour {

	string mapa_actual;
	private bool ganar_matando_enemigos;
	private bool fog_of_war_enable;
	private bool juego_perdido;
	private bool juego_ganado;
	private bool mono_activo;
	private bool ninja_activo;
	private bool sniper_activo;
	private int cantidad_players;
	private int cantidad_victoria;
	private int empesar_en_jugador = 1;
	
	private int estrellitas;
	private bool genere_cartel_lose;
	public bool paused_opt;
	/// <summary>
	/// -1 means no help screen. select_map sets 0 to 2 for the first three levels of world 1, and
	/// add_help resets it to -1 after showing it.
	/// </summary>
	private int crear_cartel_help = -1;
	
	
	
	//referencias a objetos propios en el juego
	private GameObject game_hud;
	/// <summary>
	/// Indexed [column, row] with row 0 at the top. Rows run downward in world space, so row r sits
	/// at y = -r * alto_tile.
	/// </summary>
	public GameObject[,] nodos_mapa = new GameObject[root.columnas_tiles, root.filas_tiles];
	public nodo_caminata_bh[,] nodos_mapa_script = new nodo_caminata_bh[root.columnas_tiles, root.filas_tiles];
	public GameObject cont_estrellas;
	public GameObject texto_mision;
	private GameObject player;
	
	
	//para objetos locales
	private string[] piso;//1
	private string[] m_piso;//2
	private string[] pared;//3
	private string[] m_pared;//4
	private string[] objetos;//5
	private string[] enemigos;//6
	//identificador del comportamiento
	private string[] id_objetos;//7
	private string[] dir_enemigos;
	
	//para objetos del juego total
	
	private List<GameObject> obj_patinando = new List<GameObject>();
	
	public GameObject graf_pisada;
	
	
	
	
	/// <summary>
	/// The IndexOf check keeps each object in the list at most once, so adding it twice still needs
	/// only one remove.
	/// </summary>
	public void add_movimiento(GameObject _obj){
		if(obj_patinando.IndexOf(_obj) == -1){
			obj_patinando.Add(_obj);
		}
		
		get_movimiento();
	}
	
	/// <summary>
	/// Removing an object that is not in the list changes nothing, but the HUD lock is still
	/// recomputed.
	/// </summary>
	public void remove_movimiento(GameObject _obj){
		obj_patinando.Remove(_obj);
		get_movimiento();
	}
	
	
	/// <summary>
	/// Besides reporting whether anything is sliding, this blocks or unblocks the HUD selection
	/// buttons. game_hud must already exist, which it does only after check_level has run.
	/// </summary>
	public bool get_movimiento(){
		if(obj_patinando.Count > 0){
			game_hud.GetComponent<hud_juego_mapa>().block_all_buttons_seleccion();
			return true;
		}
		
		game_hud.GetComponent<hud_juego_mapa>().unblock_all_buttons_seleccion();
		return false;
	}
	
	
	
	public GameObject get_player(){
		return player;
	}
	
	public void select_player(GameObject _target){
		player = _target;
		
		actualiza_contador_balas();
	}
	
	/// <summary>
	/// Skips the update before the HUD exists, but assumes player is set and carries
	/// player_mapa_bh.
	/// </summary>
	public void actualiza_contador_balas(){
		if(game_hud != null){
			game_hud.GetComponent<hud_juego_mapa>().change_balas_counter(player.GetComponent<player_mapa_bh>().get_cant_disparos());
		}
	}
	
	/// <summary>
	/// select_map must come first because check_level parses the mapa_actual text it loads. The
	/// player check runs only if something selected a player while the level was being built.
	/// </summary>
	void Start () {
    	select_map();//testing or level from lvlselect
    	check_level();//crea el mapa
		check_mision();
    	select_music();
		
		if(player != null){
			check_casa_con_player_dentro(player);
		}
		add_help();
    }
    
    //carga el nivel elegido: mapas/<mundo>_<nivel>
    private void select_map(){
    	// World 2, level 5 loads "mapas/2_5".
    	mapa_actual = Resources.Load<TextAsset>("mapas/" + root.mundo_actual + "_" + root.nivel_actual).text;
    	string[] _cabecera = mapa_actual.Split(';')[0].Split(',');
    	// The third header field turns on the kill-all-enemies win condition when it is "1". A
    	// header such as "a,b,1" enables it, and a header with only two fields leaves it false.
    	ganar_matando_enemigos = _cabecera.Length > 2 && int.Parse(_cabecera[2]) == 1;
    	//los niveles 1, 2 y 3 del primer mundo presentan al mono, al ninja y al sniper
    	if(root.mundo_actual == 1 && root.nivel_actual <= 3){
    		// Level 1 maps to help index 0, level 2 to 1 and level 3 to 2.
    		crear_cartel_help = root.nivel_actual - 1;
    	}
    }
    
    private void add_help(){
    	if(crear_cartel_help == -1){
    		return;
    	}
    	
    	set_pause_opt(true);
    	
    	GameObject _cartel = (GameObject) Instantiate(obj_repository_bh.instance.help_screen);
    	_cartel.transform.parent = Camera.main.transform;
    	// Parented to the camera and offset 12 units along negative z from it.
    	_cartel.transform.position = Camera.main.transform.position + new Vector3(0, 0, -12);
    	_cartel.GetComponent<help_screen_bh>().init(crear_cartel_help);
    	
    	crear_cartel_help = -1;
    }
    
    private void select_music(){
    	string _toPlay = "musica_intro";
    	// Worlds 5 to 8 reuse the tracks of worlds 1 to 4. Any other world number keeps the intro
    	// track.
    	switch (root.mundo_actual){
    		case 1: _toPlay = "musica1"; break;
    		case 2: _toPlay = "musica2"; break;
    		case 3: _toPlay = "musica3"; break;
    		case 4: _toPlay = "musica4"; break;
    		case 5: _toPlay = "musica1"; break;
    		case 6: _toPlay = "musica2"; break;
    		case 7: _toPlay = "musica3"; break;
    		case 8: _toPlay = "musica4"; break;
    	}
    	music_manager.play_music(_toPlay);
    }
    
    private void check_level(){
    	
    	// Section 0 is the header and sections 1 to 8 are layers, so a map with fewer than nine
    	// sections throws here.
    	string[] _tiles_totales = mapa_actual.Split(';');
    	string[] _tam_mapa = _tiles_totales[0].Split(',');
    	
    	
    	piso = _tiles_totales[1].Split(',');
    	m_piso = _tiles_totales[2].Split(',');
    	pared = _tiles_totales[3].Split(',');
    	m_pared = _tiles_totales[4].Split(',');
    	objetos = _tiles_totales[5].Split(',');
    	enemigos = _tiles_totales[6].Split(',');
    	id_objetos = _tiles_totales[7].Split(',');
    	dir_enemigos = _tiles_totales[8].Split(',');
    	
    	// Nodes are built from the wall layer before the visual layers and house walls.
    	create_nodos_caminata(pared);
    	create_tiles_layer(piso, "piso1");
    	create_tiles_layer(m_piso, "piso2");
    	create_tiles_layer(m_pared, "piso3");
    	create_tiles_layer(objetos, "objetos");
    	inicia_paredes_casas();
    	
    	create_enemigos(enemigos, id_objetos);
    	
    	// The HUD is created last, so it receives the player count and flags from whatever
    	// add_player calls happened before this point.
    	instancia_hud();
    }
    
    private void check_mision(){
    	if(ganar_matando_enemigos){
    		texto_mision.GetComponent<texto_mision_bh>().change_mision();
    	}
    }
    
    
    /// <summary>
    /// Unknown types fall back to the mono. The count rises on every call, even for a repeated
    /// type, so add_player(1) twice gives a count of 2 with one flag set.
    /// </summary>
    public void add_player(int _tipo){
    	switch (_tipo) {
			case 1: mono_activo = true; break;
			case 2: ninja_activo = true; break;
			case 3: sniper_activo = true; break;
			default: mono_activo = true; break;
		}
		cantidad_players++;
    }
    
    private void instancia_hud(){
    	
		game_hud = Instantiate (obj_repository_bh.instance.hud_mapa,new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
		// Flags go in the order mono, ninja, sniper.
		game_hud.GetComponent<hud_juego_mapa>().init(cantidad_players, 1, new bool[3]{mono_activo, ninja_activo, sniper_activo});
		game_hud.transform.parent = Camera.main.transform;
	}
	
	
	private void instancia_cartel_win(){
		// Progress is saved before the victory sign appears, and the HUD is hidden after it.
		root.save_level(estrellitas);
		
		GameObject _cartel = (GameObject) Instantiate(obj_repository_bh.instance.cartel_win);
		_cartel.transform.parent = Camera.main.transform;
		_cartel.transform.position = Camera.main.transform.position;
		_cartel.GetComponent<cartel_victoria_bh>().check_estrellas(estrellitas);
		game_hud.SetActive(false);
		
		music_manager.play_music("musica_festeja");
	}
	
	
	private void inicia_paredes_casas(){
		GameObject[] _casas = GameObject.FindGameObjectsWithTag("casas");
		foreach( GameObject _casa in _casas){
			_casa.GetComponent<casa_mapa_bh>().crear_paredes();
		}
	}
	
	public GameObject get_nodo_caminata(int _columna, int _fila){
		// Out-of-range coordinates return null instead of throwing.
		if(_columna < root.columnas_tiles && _columna >= 0 && _fila < root.filas_tiles && _fila >= 0){
			return nodos_mapa[_columna,_fila];
		}else{
			return null;
		}
		
	}
	
	public GameObject get_nodo_caminata(Vector3 _posi){
		
		// Converts the world position to [column, row] and reuses the bounds-checked lookup.
		int[] _pos = root.position_to_grid(_posi.x, _posi.y);
		GameObject _nodo = get_nodo_caminata(_pos[0], _pos[1]);
		
		return _nodo;
	}
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Walks the flat cell list row by row. With 10 columns, cell 23 lands at column 3, y -2.
	/// _behavior is indexed by the same counter, so it must be at least as long as _layer.
	/// </summary>
	private void create_enemigos(string[] _layer, string[] _behavior){
		int _x = 0;
		int _y = 0;
		int _cont = 0;
		
		foreach(string _parte in _layer){
			create_enemigo_mapa(_x,_y,_parte, _behavior[_cont]);
			
			_x ++;
			_cont ++;
			
			if(_x >= root.columnas_tiles){
				_x = 0;
				_y--;
			}
		}
		
	}
	
	private void create_enemigo_mapa(int _columna, int _fila, string _parte, string _behavior){
		
		int _a = int.Parse(_parte);
		int _beha = int.Parse(_behavior);
		
		float _px = root.ancho_tile * _columna;
		float _py = root.alto_tile * _fila;
		
		// Only code 31 (enemy) and code 30 (the cierra object) spawn anything. Every other code is
		// ignored.
		if(_a == 31){
			GameObject _enemigo = Instantiate (obj_repository_bh.instance.enemigo_mapa, new Vector3(_px, _py, 0), Quaternion.identity) as GameObject;
			_enemigo.GetComponent<enemigo_mapa_bh>().init(_a, _beha);
		}else if(_a == 30){
			GameObject _enemigo = Instantiate (obj_repository_bh.instance.cierra_mapa, new Vector3(_px, _py, 0), Quaternion.identity) as GameObject;
			_enemigo.GetComponent<cierra_mapa_bh>().init(_a, _beha);
		}
		
		
	}
	
	
	
	public int ask_behavior(int _id){
		// _id is the flat cell index, the same counter used in create_enemigos and create_tile.
		string _behavior_string = id_objetos[_id];
		return int.Parse(_behavior_string);
	}
	
	
	public void test_function(){
		print("test correct");
	}
	
	
	
	
	
	
	
	
	
	
	
	
	
		private void create_nodos_caminata(string[] _layer){
		int _x = 0;
		int _y = 0;
		
		foreach(string _parte in _layer){
			create_nodo(_x,_y,_parte);
			
			_x ++;
			
			if(_x >= root.columnas_tiles){
				_x = 0;
				_y--;
			}
		}
		
	}
	
	private void create_nodo(int _columna, int _fila, string _parte){
		float _px = root.ancho_tile * _columna;
		float _py = root.alto_tile * _fila;
		
		GameObject _nodo = Instantiate (obj_repository_bh.instance.nodo_caminata_mapa, new Vector3(_px, _py, 0), Quaternion.identity) as GameObject;
		
		// _fila is zero or negative, so negating it gives the array row. For example, y -2 is
		// stored in row 2, and more rows than filas_tiles would throw.
		nodos_mapa[_columna, _fila*-1] = _nodo;
		nodos_mapa_script[_columna, _fila*-1] = _nodo.GetComponent<nodo_caminata_bh>();
		// Passes the wall code minus one to int_to_bool, so code 1 becomes 0.
		nodos_mapa_script[_columna, _fila*-1].init(root.int_to_bool(int.Parse(_parte) - 1));
	}
	
	/// <summary>
	/// _cont gives each tile its flat cell index, matching the indexing of id_objetos.
	/// </summary>
	private void create_tiles_layer(string[] _layer, string _tipo){
		int _x = 0;
		int _y = 0;
		int _cont = 0;
		
		foreach(string _parte in _layer){
			create_tile(_parte, _tipo, _x,_y, _cont);
			
			_x ++;
			_cont ++;
			
			if(_x >= root.columnas_tiles){
				_x = 0;
				_y--;
			}
		}
	}
	
	private void create_tile(string _parte, string _tipo, int _columna, int _fila, int _id){
		// Rows are zero or negative, so the map extends downward from the origin.
		float _px = root.ancho_tile * _columna;
		float _py = root.alto_tile * _fila;
		
		GameObject _tile = Instantiate (obj_repository_bh.instance.tile_juego, new Vector3(_px, _py, 0), Quaternion.identity) as GameObject;
		_tile.GetComponent<tile_bh>().init(_tipo, int.Parse(_parte),_id);
	}
	
	
	
}
