/*
 * Configures one map tile from a layer name and a frame number. init picks a sprite from the
 * repository array for that layer at frame minus 2, then the layer's special-frame check spawns a
 * replacement object, registers data on the walk node in the tile's grid cell, or both. Spawning
 * sets _desaparece, which stops init from assigning the sprite. Solid, slit and water flags reach
 * the node through check_paredes_solidas when _pared_solida is set. init must run after the tile
 * is positioned, since both depth and grid cell come from transform.position.
 */
using UnityEngine;

public class tile_bh : MonoBehaviour {
	
	string layer;
	int numero_objeto;
	/// <summary>
	/// Raw frame number given to init; every special-frame check compares against this, not
	/// numero_objeto.
	/// </summary>
	int frame_original;
	int id_obj;
	
	SpriteRenderer sp_renderer;
	Sprite _aux_sprite;
	
	/// <summary>
	/// Set whenever a replacement object is spawned; keeps init from putting _aux_sprite on the
	/// renderer.
	/// </summary>
	bool _desaparece;
	/// <summary>
	/// Its value is what check_paredes_solidas passes to set_caminable.
	/// </summary>
	bool _pared_solida;
	bool _pared_rendija;
	bool _pared_agua;
	
	game_manager_bh manager;

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// _layer is used as the sorting layer name and must match one of four cases; any other layer
	/// gets depth and sorting set but no sprite or flags.
	/// </summary>
	public void init(string _layer, int _numero, int _id) {

		layer = _layer;
		// Frames 0 and 1 give a negative index and skip all layer handling; frame 2 maps to array
		// entry 0.
		numero_objeto = _numero - 2;
		frame_original = _numero;
		id_obj = _id;
		
		sp_renderer = gameObject.GetComponent<SpriteRenderer>();
		// Depth offset 0 here; slit tiles override it later with offset 99.
		sp_renderer.sortingOrder = root.calculate_depth_value(transform.position, 0);
		sp_renderer.sortingLayerName = layer;
		
		// Needs an object tagged manager carrying game_manager_bh, whose nodos_mapa grid the
		// checks below index.
		manager = GameObject.FindGameObjectWithTag("manager").GetComponent<game_manager_bh>();

		if (numero_objeto >= 0) {
			switch (layer) {
			
			case "piso1":
				// A frame past the end of the array leaves _aux_sprite null, so the renderer keeps
				// its current sprite, but the special-frame checks still run.
				if (numero_objeto < obj_repository_bh.instance.tile_piso1.Length) {
					_aux_sprite = obj_repository_bh.instance.tile_piso1[numero_objeto];
				}
				check_piso1_special_frames();
			break;
			
			case "piso2":
				if (numero_objeto < obj_repository_bh.instance.tile_piso2.Length) {
					_aux_sprite = obj_repository_bh.instance.tile_piso2[numero_objeto];
				}
			break;
			
			case "piso3":
				if (numero_objeto < obj_repository_bh.instance.tile_piso3.Length) {
					_aux_sprite = obj_repository_bh.instance.tile_piso3[numero_objeto];
				}
				check_piso3_special_frames();
			break;
			
			case "objetos":
				if (numero_objeto < obj_repository_bh.instance.tile_objetos.Length) {
					_aux_sprite = obj_repository_bh.instance.tile_objetos[numero_objeto];
				}
				check_obj_special_frames();
				
				// Only objetos calls check_paredes_solidas here; piso1 calls it inside its own
				// check, and piso2 and piso3 never do.
				if (_pared_solida) {
					check_paredes_solidas();
				}
			break;
			
			}
		}
		
		if (_aux_sprite != null && _desaparece == false) {
			sp_renderer.sprite = _aux_sprite;
		}
	}
	
	void check_piso1_special_frames() {	
		GameObject _aux_go = null;

		// Frames 4 and 5 become an animated water object, and the tile stops drawing its own
		// sprite.
		if (frame_original == 4) {
			_aux_go = obj_repository_bh.instance.agua_anim;
		}
		
		if (frame_original == 5) {
			_aux_go = obj_repository_bh.instance.agua_anim_clift;
		}
		
		if (_aux_go != null) {
			Instantiate (_aux_go, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
			_desaparece = true;
		}
        
		// Frames 4, 5, 14, 16, 38 and 39 set both the water and solid flags, which reach the node
		// at the end of this method.
		if (frame_original >= 4 && frame_original <= 5) {
			_pared_agua = true;
			_pared_solida = true; //no es del todo cierto, pero así impide la construcción del arco en el aire
		}
		
		if (frame_original >= 38 && frame_original <= 39) {
			_pared_agua = true;
			_pared_solida = true; //no es del todo cierto, pero así impide la construcción del arco en el aire
		}
		
		if (frame_original == 14 || frame_original == 16) {
			_pared_agua = true;
			_pared_solida = true; //no es del todo cierto, pero así impide la construcción del arco en el aire
		}
		
		// Frames 32 to 35 and 47 to 50 make the node a pushable floor with five flag values chosen
		// per frame, and hand it this tile's GameObject.
		if (frame_original == 32) {
			int[] _aux_int = root.position_to_grid(transform.position.x, transform.position.y);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_tipo_piso_empujable(true, true, true, true, true);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_tile_grafico(gameObject);
		}

		if (frame_original == 33) {
			int[] _aux_int = root.position_to_grid(transform.position.x, transform.position.y);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_tipo_piso_empujable(false, true, true, true, true);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_tile_grafico(gameObject);
		}

		if (frame_original == 34) {
			int[] _aux_int = root.position_to_grid(transform.position.x, transform.position.y);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_tipo_piso_empujable(false, false, false, true, true);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_tile_grafico(gameObject);
		}

		if (frame_original == 35) {
			int[] _aux_int = root.position_to_grid(transform.position.x, transform.position.y);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_tipo_piso_empujable(false, true, true, false, false);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_tile_grafico(gameObject);
		}
		
		if (frame_original == 47) {
			int[] _aux_int = root.position_to_grid(transform.position.x, transform.position.y);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_tipo_piso_empujable(false, true, true, true, true);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_tile_grafico(gameObject);
			// Frames 47 to 50 also give the node colour index 1 to 4, in frame order, plus the
			// behaviour the manager returns for this tile's id.
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_bloque_color(1, manager.ask_behavior(id_obj));
		}

		if (frame_original == 48) {
			int[] _aux_int = root.position_to_grid(transform.position.x, transform.position.y);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_tipo_piso_empujable(false, true, true, true, true);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_tile_grafico(gameObject);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_bloque_color(2, manager.ask_behavior(id_obj));
		}

		if (frame_original == 49) {
			int[] _aux_int = root.position_to_grid(transform.position.x, transform.position.y);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_tipo_piso_empujable(false, true, true, true, true);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_tile_grafico(gameObject);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_bloque_color(3, manager.ask_behavior(id_obj));
		}

		if (frame_original == 50) {
			int[] _aux_int = root.position_to_grid(transform.position.x, transform.position.y);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_tipo_piso_empujable(false, true, true, true, true);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_tile_grafico(gameObject);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_bloque_color(4, manager.ask_behavior(id_obj));
		}

		// Within this method only the water frames set _pared_solida, so only they push flags to
		// the node.
		if (_pared_solida) {
			check_paredes_solidas();
		}

	}
	
	void check_obj_special_frames() {

		// Every object frame above 1 starts solid; house frames 119, 120 and 136 to 139 clear it
		// again, so doors, chests, breakables and movable objects still reach
		// check_paredes_solidas.
		if (frame_original > 1) {
			_pared_solida = true;
		}
		
		// Slit frames sort with depth offset 99 and register this tile as the node's slit target.
		if (frame_original >= 171 && frame_original <= 179) { //tiles de rendija

			_pared_rendija = true;
			sp_renderer.sortingOrder = root.calculate_depth_value(transform.position, 99);
			int[] _aux_int = root.position_to_grid(transform.position.x, transform.position.y);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_rendija_objetivo(gameObject);
		
		}

		// genera_casa takes a graphic index, two size values and a solid flag; frames 119 and 120
		// use 3 and 3, frames 136 to 139 use 5 and 4, and only 120, 138 and 139 pass true.
		if (frame_original == 119) { //casa grande chiquita (izq)
			_pared_solida = false;
			genera_casa(0, 3, 3, false);
		}

		if (frame_original == 120) { //casa grande chiquita (der)
			_pared_solida = false;
			genera_casa(1, 3, 3, true);
		}

		if (frame_original == 136 || frame_original == 137) { //casa chiquita con puertas a ambos lados
			
			if (frame_original == 136) {
				genera_casa(2, 5, 4, false);
			}
			
			if (frame_original == 137) {
				genera_casa(4, 5, 4, false);
			}
			
			_pared_solida = false;
			
		}
		
		if (frame_original == 138 || frame_original == 139) { //casa chiquita con puertas a ambos lados
		
			_pared_solida = false;

			if (frame_original == 138) {
				genera_casa(3, 5, 4, true);
			}
			
			if (frame_original == 139) {
				genera_casa(5, 5, 4, true);
			}
						
		}
		
		if (frame_original >= 26 && frame_original <= 28) { //puertas
			genera_puerta(frame_original);
		}
		
		// The lever sets _pared_solida, though the frame-above-1 rule has already set it.
		if (frame_original == 25) { //palancas
			genera_palanca(frame_original);
			_pared_solida = true;
		}

		// Chests keep this tile's sprite and register the tile as the node's graphic.
		if (frame_original >= 74 && frame_original <= 76) { // cofres
			int[] _aux_int = root.position_to_grid(transform.position.x, transform.position.y);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_cofre(true);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_tile_grafico(gameObject);
		}
		
		// Breakables pass the frame number itself, 114 to 116, as the movable-object type.
		if (frame_original >= 114 && frame_original <= 116) { // romperios
			genera_obj_rompible(frame_original);
		}
		
		// Frames 140 to 142 and 180 to 187 map in order to movable-object types 0 to 10.
		if (frame_original == 140) {
			genera_obj_movil(0);
		}
		
		if (frame_original == 141) {
			genera_obj_movil(1);
		}

		if (frame_original == 142) {
			genera_obj_movil(2);
		}
		
		if (frame_original == 180) {
			genera_obj_movil(3);
		}
		
		if (frame_original == 181) {
			genera_obj_movil(4);
		}
		
		if (frame_original == 182) {
			genera_obj_movil(5);
		}
		
		if (frame_original == 183) {
			genera_obj_movil(6);
		}
		
		if (frame_original == 184) {
			genera_obj_movil(7);
		}
		
		if (frame_original == 185) {
			genera_obj_movil(8);
		}
		
		if (frame_original == 186) {
			genera_obj_movil(9);
		}
		
		if (frame_original == 187) {
			genera_obj_movil(10);
		}
		
	}
	
	void check_piso3_special_frames() {
	
		// Frames 27 to 29 register a victory spot with the manager and give the node value 3, 2 or
		// 1 in reverse frame order; frames 30 to 32 spawn a player with the same reverse mapping
		// and hide the tile.
		if (frame_original >= 27 && frame_original <= 32) {
		
			if (frame_original == 27) {
				manager.add_player_victory();
				int[] _aux_int = root.position_to_grid(transform.position.x, transform.position.y);
				manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_player_victory(3);
			}
			
			if (frame_original == 28) {
				manager.add_player_victory();
				int[] _aux_int = root.position_to_grid(transform.position.x, transform.position.y);
				manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_player_victory(2);
			}
					
			if (frame_original == 29) {
				manager.add_player_victory();
				int[] _aux_int = root.position_to_grid(transform.position.x, transform.position.y);
				manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_player_victory(1);
			}
			
			if (frame_original == 30) {
				genera_player(3);
				_desaparece = true;
			}
			
			if (frame_original == 31) {
				genera_player(2);
				_desaparece = true;
			}
			
			if (frame_original == 32) {
				genera_player(1);
				_desaparece = true;
			}
		
		}
		
		// Frame 33 keeps its sprite and becomes the node's star target.
		if (frame_original == 33) {
			int[] _aux_int = root.position_to_grid(transform.position.x, transform.position.y);
			manager.nodos_mapa[_aux_int[0], _aux_int[1]].GetComponent<nodo_caminata_bh>().set_estrella_objetivo(gameObject);
		}
	
	}
	
	/// <summary>
	/// Each spawner instantiates at this tile's x and y with z 0, configures the object through its
	/// init right away, and sets _desaparece.
	/// </summary>
	void genera_casa(int _graf, int _size_x, int _size_y, bool _solido) {
		GameObject _aux = Instantiate (obj_repository_bh.instance.casa_mapa, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity) as GameObject;
		_aux.GetComponent<casa_mapa_bh>().init(_graf, _size_x, _size_y, _solido);
		_desaparece = true;
	}
	
	void genera_player(int _tipo) {
		GameObject _aux = Instantiate (obj_repository_bh.instance.player_mapa, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity) as GameObject;
		_aux.GetComponent<player_mapa_bh>().init(_tipo);
		_desaparece = true;
	}
	
	void genera_obj_rompible(int _tipo) {
	
		// Breakables reuse the movable-object spawner, which already sets _desaparece.
		genera_obj_movil(_tipo);
	
		_desaparece = true;
	}
	
	void genera_palanca(int _tipo) {
		GameObject _aux = Instantiate (obj_repository_bh.instance.palanca_mapa, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity) as GameObject;
		// Levers and doors receive this tile's id along with the frame number.
		_aux.GetComponent<palanca>().init(id_obj, _tipo);
		_desaparece = true;
	}
	
	void genera_puerta(int _tipo) {
		GameObject _aux = Instantiate (obj_repository_bh.instance.puerta_mapa, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity) as GameObject;
		_aux.GetComponent<puerta_juego_bh>().init(id_obj, _tipo);
		_desaparece = true;
	}

	void genera_obj_movil(int _tipo) {
		GameObject _aux = Instantiate (obj_repository_bh.instance.obj_movil_mapa, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity) as GameObject;
		_aux.GetComponent<objeto_movil_mapa_bh>().init(_tipo);
		_desaparece = true;
	}
	
	/// <summary>
	/// Copies the three flags onto the node in this tile's grid cell; position_to_grid must return
	/// indexes inside nodos_mapa.
	/// </summary>
	void check_paredes_solidas() {
		int[] _aux = root.position_to_grid(transform.position.x, transform.position.y);
		nodo_caminata_bh _aux_nodo = manager.nodos_mapa[_aux[0], _aux[1]].GetComponent<nodo_caminata_bh>();
		_aux_nodo.set_caminable(_pared_solida);
		_aux_nodo.set_rendija(_pared_rendija);
		_aux_nodo.set_agua(_pared_agua);

	}

	// Update is called once per frame
	void Update () {
	}
	
}
