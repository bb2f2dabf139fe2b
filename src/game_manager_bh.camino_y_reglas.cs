/*
 * Runs tile pathfinding and walkability rules for the player, plus the game rules the manager
 * applies across tagged objects: enemy vision and attacks, explosions, win and loss, stars and
 * pause. busca_camino runs an A* search over walk-node objects and hands the step list to the
 * player. Each node's g, h, f and parent values live on its nodo_caminata_bh component and carry
 * over between searches. When the destination is blocked, busca_tiles_alternativos searches to
 * each walkable neighbour of it and keeps the shortest result.
 */
using UnityEngine;
using System.Collections.Generic;


public partial class game_manager_bh : MonoBehaviour {

	//nuevo pathfinder ---------------------------- desde aqui


	public void busca_camino (GameObject _inicio, GameObject _fin, GameObject _target, string _tipo) {

		// no hay destino entonces return
		if (_fin == null) return;

		// A* state: nodes waiting to be expanded go in listaAbierta, expanded nodes go in
		// listaCerrada, and camino receives the final route.
		List<GameObject> listaAbierta = new List<GameObject>();
		List<GameObject> listaCerrada = new List<GameObject>();
		List<GameObject> vecinos = new List<GameObject>();
		List<GameObject> camino = new List<GameObject>();
		
		GameObject nodoActual;
		GameObject nodoInicio = _inicio;
		GameObject nodoActual2 = _inicio;
		GameObject nodoDestino = _fin;
		GameObject nodoVecino;
		
		// With both costs at 1, diagonalHeuristic reduces to max(|dx|, |dy|) of world positions,
		// while g grows by exactly 1 for each step.
		float cost = 1;
		float diagonalCost = 1;
		
		// Only the start node is reset here; any other node gets fresh values the first time this
		// run reaches it, before which it still holds an older search's numbers.
		nodoActual2.GetComponent<nodo_caminata_bh>().g = 0;
		nodoActual2.GetComponent<nodo_caminata_bh>().h = diagonalHeuristic( nodoActual2, nodoDestino, cost, diagonalCost);
		nodoActual2.GetComponent<nodo_caminata_bh>().f = nodoActual2.GetComponent<nodo_caminata_bh>().g + nodoActual2.GetComponent<nodo_caminata_bh>().h;

		// If the destination itself is not walkable, no search runs and the else branch picks a
		// fallback.
		if ( get_nodo_es_caminable(_target, _fin, _tipo) ) {

			// Ends when the cheapest open node is the destination; if start equals destination the
			// loop never runs and an empty route is handed to the player.
			while ( nodoActual2 != nodoDestino ) {
				
				
				vecinos = busca_vecinos( nodoActual2 );

				for (int i = 0, n=vecinos.Count; i < n; i++) {
					nodoVecino = vecinos[ i ];
					
					if ( nodoVecino == nodoActual2 || !get_nodo_es_caminable(_target, nodoVecino, _tipo) )
						continue;
					
					float g2Pos;
					float h2Pos;
					float f2Pos;
					
					
					g2Pos = nodoActual2.GetComponent<nodo_caminata_bh>().g + cost;					
					h2Pos = diagonalHeuristic( nodoVecino, nodoDestino, cost, diagonalCost);										
					f2Pos = g2Pos + h2Pos;

					// A node seen before is only re-costed and re-parented when the new f is
					// lower; a closed node updated this way is not put back in the open list.
					if ( listaAbierta.IndexOf(nodoVecino) != -1 || listaCerrada.IndexOf(nodoVecino) != -1  ) {

						if (nodoVecino.GetComponent<nodo_caminata_bh>().f > f2Pos) {
							nodoVecino.GetComponent<nodo_caminata_bh>().f = f2Pos;
							nodoVecino.GetComponent<nodo_caminata_bh>().g = g2Pos;
							nodoVecino.GetComponent<nodo_caminata_bh>().h = h2Pos;
							nodoVecino.GetComponent<nodo_caminata_bh>().parentNode = nodoActual2;
						}

					}
					else {
						
						nodoVecino.GetComponent<nodo_caminata_bh>().f = f2Pos;
						nodoVecino.GetComponent<nodo_caminata_bh>().g = g2Pos;
						nodoVecino.GetComponent<nodo_caminata_bh>().h = h2Pos;
						nodoVecino.GetComponent<nodo_caminata_bh>().parentNode = nodoActual2;
						
						listaAbierta.Add( nodoVecino );
						
					}
				}
				
				listaCerrada.Add( nodoActual2 );
				
				// Open list exhausted means the destination is unreachable, so the method returns
				// without calling set_camino.
				if ( listaAbierta.Count == 0 ) {	
					
					return;
					
				}

				// Linear scan for the lowest f; on ties the strict comparison keeps the
				// earliest-added node.
				nodoActual2 = listaAbierta[ 0 ];
				
				foreach ( GameObject node in listaAbierta ) {

					if ( nodoActual2.GetComponent<nodo_caminata_bh>().f > node.GetComponent<nodo_caminata_bh>().f ) {
						
						nodoActual2 = node;						
						
					}
					
				}
				listaAbierta.Remove(nodoActual2);
			}
			
			// regresar el path 
			nodoActual = nodoDestino;
			
			// Follows parentNode back from the destination. The start node is never added, so
			// after the reverse the first element is the first step to take.
			while ( nodoActual != nodoInicio ){
				camino.Add( nodoActual );
				
				nodoActual = nodoActual.GetComponent<nodo_caminata_bh>().parentNode;				

				
			}

			camino.Reverse();

			_target.GetComponent<player_mapa_bh>().set_camino(camino);


		} else {
			// A blocked destination within one tile height of the start, with 0.01 of slack,
			// triggers an interaction check instead of movement.
			if ( root.get_distance_2d(_inicio.transform.position,_fin.transform.position) <= root.alto_tile + 0.01f ) {				
				_target.GetComponent<player_mapa_bh>().check_objs_interactuables();
							
			} else {					
				busca_tiles_alternativos(_fin, _inicio, _target, _tipo);
			}
		}

	}

	/// <summary>
	/// Fallback for a blocked destination: it searches to each walkable orthogonal neighbour of
	/// _fin, and set_test_camino stays true while those trial searches run.
	/// </summary>
	private void busca_tiles_alternativos(GameObject _fin, GameObject _inicio, GameObject _target, string _tipo) {
		List<GameObject> vecinos = busca_vecinos( _fin );
		List<GameObject> tiles_filtrados = new List<GameObject>();
		List<GameObject> aux_list = new List<GameObject>();
		List<GameObject> aux_list_2 = new List<GameObject>();
		player_mapa_bh aux_player = _target.GetComponent<player_mapa_bh>();

		aux_player.set_test_camino(true);

		foreach (GameObject vc in vecinos) {
			
			if (get_nodo_es_caminable(_target, vc, _tipo) ) {	
				tiles_filtrados.Add(vc);
			}
		}


		// Every candidate already passed get_nodo_es_caminable with the same arguments, so the
		// nested busca_camino searches directly instead of recursing. For route lengths 5, 3 and
		// 3, the first 3-step route is kept, because ties do not replace it.
		foreach (GameObject tf in tiles_filtrados) {
			busca_camino(_inicio, tf, _target,_tipo);

			if (aux_list.Count == 0) {
				aux_list = aux_player.get_camino();					
			}else{
				aux_list_2 = aux_player.get_camino();
				if (aux_list_2.Count < aux_list.Count) {
				 	aux_list = aux_list_2;
				} 
			}

		}

		aux_player.set_test_camino(false);

		// The player's route is only overwritten when some candidate produced a non-empty list.
		if (aux_list.Count != 0) {
			aux_player.set_camino(aux_list);
		}
	}

	public void clear_test_nodos() {

		GameObject[] aux_node_list;

		aux_node_list = GameObject.FindGameObjectsWithTag("nodo_caminata");

		foreach (GameObject node in aux_node_list) {
			node.GetComponent<nodo_caminata_bh>().clear_test_node();
		}

	}

	/// <summary>
	/// Returns up to four orthogonal neighbours in the order +x, -x, +y, -y. Positions without a
	/// node are skipped, and diagonals are never included.
	/// </summary>
	public List<GameObject> busca_vecinos (GameObject _nodo) {
		List<GameObject> vecinos_list = new List<GameObject>();		

		float xx = _nodo.transform.position.x;
		float yy = _nodo.transform.position.y;

		GameObject vecino;

		vecino = get_nodo_vecino(xx + root.ancho_tile  , yy);
		if (vecino != null) {
			vecinos_list.Add(vecino);
		}

		vecino = get_nodo_vecino(xx - root.ancho_tile  , yy);
		if (vecino != null) {
			vecinos_list.Add(vecino);
		}

		vecino = get_nodo_vecino(xx, yy + root.alto_tile);
		if (vecino != null) {
			vecinos_list.Add(vecino);
		}

		vecino = get_nodo_vecino(xx, yy - root.alto_tile);
		if (vecino != null) {
			vecinos_list.Add(vecino);
		}

		return vecinos_list;

	}

	private GameObject get_nodo_vecino(float _x, float _y) {

		// Converts the world position to grid indices and looks up the node there; a null result
		// means no node exists at that cell.
		int[] _aux_grid = root.position_to_grid( _x, _y ) ;
		
		GameObject vec = get_nodo_caminata( _aux_grid[0], _aux_grid[1] );

		return vec;
		

	}

	/// <summary>
	/// Calculates the distance between two 2D nodes using diagonal shortcuts. Typically used as a distance estimation function for a normal A* traversal.
	/// </summary>
	/// <param name="node">Node.</param>
	/// <param name="destinationNode">Destination node.</param>
	/// <param name="cost">Cost.</param>
	/// <param name="diagonalCost">Diagonal cost.</param>
	private float diagonalHeuristic (GameObject node, GameObject destinationNode, float cost, float diagonalCost) {
		
		// Example: dx = 3 and dy = 1 gives diagMoves 1 and lateralMoves 4, so the result is 1·1 +
		// 1·(4 − 2) = 3.
		float xDis = Mathf.Abs (node.transform.position.x - destinationNode.transform.position.x);
		float yDis = Mathf.Abs (node.transform.position.y - destinationNode.transform.position.y);

		float diagMoves = Mathf.Min(xDis, yDis);
		float lateralMoves = xDis + yDis;

		return diagonalCost * diagMoves + cost * (lateralMoves - 2 * diagMoves);

	}

	public bool get_nodo_es_caminable(GameObject _target, GameObject _nodo, string _tipo) {


		bool _es_caminable = true;

		// Only the "player" type is evaluated; any other _tipo value is always walkable.
		if (_tipo == "player") {
			bool [] _aux_nodo = _nodo.GetComponent<nodo_caminata_bh>().get_nodo();	
			bool [] _atributos = _target.GetComponent<player_mapa_bh>().get_atributos_caminata();

			// On an obstacle the result starts false, and each set flag in the order 2, 5, 3
			// replaces it with the matching immunity. For example, flag 2 with immunity true
			// followed by flag 5 without immunity gives false, because the last set flag decides.
			if (_aux_nodo[0]) {
				//hay obstaculo 
				//chekeo las inmunidades
				_es_caminable = false;

				_es_caminable = test_inmunidad_no_caminable(_aux_nodo[2],_atributos[1],_es_caminable);
				_es_caminable = test_inmunidad_no_caminable(_aux_nodo[5],_atributos[3],_es_caminable);
				_es_caminable = test_inmunidad_no_caminable(_aux_nodo[3],_atributos[0],_es_caminable);


			} 
			// Runs whether or not there is an obstacle, so when flag 4 is set its immunity alone
			// decides the result so far.
			_es_caminable = test_inmunidad_no_caminable(_aux_nodo[4],_atributos[5],_es_caminable);

			// cheket si la casilla actual es esta casilla entonces que nunca sea no caminable
			if (_target.GetComponent<player_mapa_bh>().get_tile_actual() != _nodo ) {
				
				// Skipped for the tile the player is standing on, so flag 7 never blocks that
				// tile.
				_es_caminable = test_inmunidad_no_caminable(_aux_nodo[7],_atributos[6],_es_caminable);	
			}

			//chekear la camina de patina
			if ( !_target.GetComponent<player_mapa_bh>().get_esta_patinando() && _es_caminable ) {

				// Only runs when the player is not skating and the tile is still walkable. If flag
				// 6 is set, the second call's result replaces the first.
				_es_caminable = test_caminata_dificultad(_aux_nodo[5],_atributos[3],_es_caminable);
				_es_caminable = test_caminata_dificultad(_aux_nodo[6],_atributos[4],_es_caminable);
			}
		}
		

		return _es_caminable;
	}

	/// <summary>
	/// An unset flag keeps the current state. A set flag blocks only when the player lacks the
	/// immunity and root.difficulty is 1; in every other case it makes the tile walkable.
	/// </summary>
	private bool test_caminata_dificultad(bool _condicion, bool _inmunidad, bool _estado_actual) {
		if ( _condicion ) {
				
			if (!_inmunidad) {
				if ( root.difficulty == 1 ) {
					return false;
				}
				return true;
			}
			return true;
		}
		return _estado_actual;
	}
	
	/// <summary>
	/// An unset flag keeps the current state; a set flag makes the result equal to the immunity.
	/// </summary>
	private bool test_inmunidad_no_caminable(bool _condicion, bool _inmunidad, bool _estado_actual) {
		
		if ( _condicion ) {
			if ( _inmunidad ) {
				
				return true;
			}
			return false;
		}
		return _estado_actual;
	}
	

	//nuevo pathfinder ---------------------------- hasta aqui

	public void check_atake_player(GameObject _player) {

		// Every object tagged "enemigo" is asked to check for an attack on the given player.
		GameObject [] enemigos = GameObject.FindGameObjectsWithTag("enemigo");

		foreach (GameObject enemigo in enemigos) {
			enemigo.GetComponent<enemigo_mapa_bh>().check_ataque_player(_player);		
				
		
		}
	
	}

	public void refresh_vision() {

		// Every enemy is cleared before any enemy is refreshed, so no refresh runs while another
		// enemy still holds its previous state.
		GameObject [] enemigos = GameObject.FindGameObjectsWithTag("enemigo");

		foreach (GameObject enemigo in enemigos) {
			enemigo.GetComponent<enemigo_mapa_bh>().clear_sentidos();		
			
			
		}

		foreach (GameObject enemigo in enemigos) {
			enemigo.GetComponent<enemigo_mapa_bh>().refresh_sentidos();		
			
			
		}
	}

	/// <summary>
	/// Uses the given enemy array instead of looking up the tag; like the other overload, it does
	/// nothing while player is null.
	/// </summary>
	public void change_vision_visibility(GameObject [] _aux_enes) {
		if (player != null) {		

			foreach (GameObject enemigo in _aux_enes) {
				enemigo.GetComponent<enemigo_mapa_bh>().change_sentidos_visivility(player);
				
				
			}

		
		}
	}

	public void change_vision_visibility() {
		if (player != null) {		
			GameObject [] enemigos = GameObject.FindGameObjectsWithTag("enemigo");
			
			foreach (GameObject enemigo in enemigos) {
				enemigo.GetComponent<enemigo_mapa_bh>().change_sentidos_visivility(player);
				
				
			}
			
			
		}
	}

	public void change_icono_overlay_enemigo( bool _estado) {
		GameObject [] enemigos = GameObject.FindGameObjectsWithTag("enemigo");

		foreach (GameObject enemigo in enemigos) {
			enemigo.GetComponent<enemigo_mapa_bh>().change_icono_overlay_visibility(_estado);		
				
		
		}//for
	}//func

	public void check_casa_con_player_dentro(GameObject _tile) {

		GameObject [] _casas = GameObject.FindGameObjectsWithTag("casas");

		foreach (GameObject casa in _casas) {
			casa.GetComponent<casa_mapa_bh>().check_player_dentro(_tile);
				
				
		}//for

	}

	public void check_explosion_tnt(Vector3 _posi) {
		//verificar objetos tirados
		GameObject [] objetos = GameObject.FindGameObjectsWithTag("objeto_movil");
		// Explosive movable objects on one of the four tiles next to _posi are ignited, and
		// enemies there take 1 damage of type "expl".
		foreach (GameObject obj in objetos) {
			if ( obj.GetComponent<objeto_movil_mapa_bh>().get_explosivo() && check_objeto_cercano(obj,_posi,1)) {
				obj.GetComponent<objeto_movil_mapa_bh>().encender_con_explosion();
			}
		}//for objetos
		

		//verificar enemigos
		GameObject [] enemigos = GameObject.FindGameObjectsWithTag("enemigo");

		foreach (GameObject ene in enemigos) {
			if ( check_objeto_cercano(ene,_posi,1)) {
				ene.GetComponent<enemigo_mapa_bh>().recive_dmg(1,"expl");
			}
		}//for enemigos

	}

	public bool check_colision_range(GameObject _obj1, GameObject _obj2, float _range) {

		if ( root.check_position2D_with_range(_obj1.transform.position, _obj2.transform.position, _range) ) {
			return true;
		}
		return false;
	}


	/// <summary>
	/// Checks only the four orthogonal positions _cant_tiles away, each within a 0.1 range. With
	/// posi (2,3), tile size 1 and _cant_tiles 1, those are (2,4), (2,2), (3,3) and (1,3); the
	/// centre and the diagonals are not tested.
	/// </summary>
	private bool check_objeto_cercano(GameObject _obj, Vector3 _posi, int _cant_tiles) {
		
		bool _result = false;
		
		if ( root.check_position2D_with_range(_obj.transform.position.x, _posi.x, 0.1f) ) {
			
			if ( root.check_position2D_with_range(_obj.transform.position.y, _posi.y + (root.alto_tile * _cant_tiles), 0.1f) ) {
				_result = true;
			}
			if ( root.check_position2D_with_range(_obj.transform.position.y, _posi.y - (root.alto_tile * _cant_tiles), 0.1f) ) {
				_result = true;
			}					
		}
		
		if ( root.check_position2D_with_range(_obj.transform.position.y, _posi.y, 0.1f) ) {
			
			if ( root.check_position2D_with_range(_obj.transform.position.x, _posi.x + (root.ancho_tile * _cant_tiles), 0.1f) ) {
				_result = true;
			}
			if ( root.check_position2D_with_range(_obj.transform.position.x, _posi.x - (root.ancho_tile * _cant_tiles), 0.1f)) {
				_result = true;
			}					
		}
		
		return _result;
		
	}

	
	public void crear_fx_reciclable (Vector3 _pos, GameObject _obj) {

		Instantiate(_obj, _pos, Quaternion.identity);

	}

	public void crear_fx_reciclable (Vector3 _pos, GameObject _obj, GameObject _padre) {
		
		GameObject aux_t = Instantiate(_obj, _pos, Quaternion.identity) as GameObject;


		// This overload requires the prefab to carry fx_auto_reciclable and passes _padre to its
		// init.
		aux_t.GetComponent<fx_auto_reciclable>().init(_padre);
		
	}

	public void crear_fx_reciclable (Vector3 _pos, GameObject _obj, Quaternion _rot) {

		Instantiate(_obj, _pos, _rot);
		
	}

	public void set_juego_perdido(bool _estado) {
		juego_perdido = _estado;
		// The loss banner is generated even when _estado is false.
		generar_cartel_lose();
	}

	public bool get_juego_perdido() {
		return juego_perdido;

	}

	private void generar_cartel_lose() {
		// genere_cartel_lose makes this run once: it hides the HUD and parents the banner to the
		// main camera, one unit above its position.
		if (!genere_cartel_lose) {	
			game_hud.SetActive(false);
			GameObject aux_cartel = Instantiate(obj_repository_bh.instance.cartel_lose);
			aux_cartel.transform.parent = Camera.main.transform;		
			aux_cartel.transform.position = Camera.main.transform.position + new Vector3(0.0f,1.0f,0.0f);
			genere_cartel_lose = true;
		}
	}


	public void genera_pisada( GameObject _nodo, Quaternion _rot) {
		Instantiate(graf_pisada, _nodo.transform.position, _rot);
	}

	public void set_juego_ganado(bool _estado) {
		juego_ganado = _estado;	
	}

	public bool get_juego_ganado() {
		return juego_ganado;
	}

	public void check_victoria() {
		// Once the game is won or lost, no further victory check runs.
		if (juego_ganado || juego_perdido) return;
		bool victoria_activada = false;

		//primero chekeo si gano matando enemigos
		if (ganar_matando_enemigos) {
			GameObject [] _enemigos_mapa = GameObject.FindGameObjectsWithTag("enemigo");
			if (_enemigos_mapa.Length == 0) {
				victoria_activada = true;
			}

		}else{
			// When not in kill-all mode, victory means every registered victory tile is occupied
			// by a player.
			victoria_activada = check_player_in_positions();

		}


		if ( victoria_activada ) {
					
			set_juego_ganado(true);	
			
			instancia_cartel_win();
		}


	}

	private bool check_player_in_positions() {

		int _victoria_player = 0;
	
		GameObject [] _players = GameObject.FindGameObjectsWithTag("Player");
	
		foreach (GameObject _player in _players) {
			_victoria_player += _player.GetComponent<player_mapa_bh>().check_piso_victoria();		
			
		}
	

		// Each player reports its count of victory tiles, and the sum must equal
		// cantidad_victoria; with no tiles registered, this mode never wins.
		if ( _victoria_player == cantidad_victoria && cantidad_victoria > 0) {
	

			return true;
		}
		

		return false;
		
	}

	public void add_player_victory () {
		// Each call registers one more victory tile that must be occupied.
		cantidad_victoria ++ ;

	}

	public void add_star () {
		estrellitas ++ ;
		
		// The counter display is set to the new total after the sound plays.
		music_manager.play_sound(music_repository.music_box.fx_estrella);
		cont_estrellas.GetComponent<contador_estrellas_bh>().set_star(estrellitas);
		
	}

	public void set_pause_opt(bool _estado) {
		paused_opt = _estado;
	}

	public bool get_pause_opt() {
		return paused_opt;
	}
}
