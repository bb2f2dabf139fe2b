/*
 * Drives a moving hazard that steps tile by tile across the walking grid held by game_manager_bh
 * and deals damage to any player or enemy it reaches. init must run before Update: it caches the
 * renderer and manager, sets the starting direction from the behavior code and records the current
 * node. Each frame Update re-sorts drawing depth, slides toward the target tile and checks hits,
 * and does none of this once the level is won. When the next tile is blocked, change_behavior
 * picks a new direction and the following frame tries again.
 */
using UnityEngine;

public class cierra_mapa_bh : MonoBehaviour 
{
	//comportamientos posibles
	//1 lateral sencillo
	//2 vertical sencillo
	//3 lateral contra observador
	//4 vertical contra observador

	SpriteRenderer sp_renderer;
	private int behavior;
	private int direccion;
	private int tipo = 1;//1 buzzsaw, 2 fuego
	private GameObject tile_actual;
	private GameObject tile_siguiente;
	private GameObject tile_destino;
	private float rango_minimo;
	/// <summary>
	/// With alto_tile at 1.391 a step is about 0.0696 units, so crossing one tile takes about 20
	/// frames.
	/// </summary>
	private float speed_movement = (root.alto_tile/20);
	private game_manager_bh game_manager;
	void set_orderDibujo(){ sp_renderer.sortingOrder = root.calculate_depth_value(transform.position,0);}

	public void init(int _tipo, int _behavior)
	{
		sp_renderer = GetComponent<SpriteRenderer>();
		sp_renderer.sortingOrder = root.calculate_depth_value(transform.position,0);
		sp_renderer.sortingLayerName = "objetos";
		game_manager = GameObject.FindGameObjectWithTag("manager").GetComponent<game_manager_bh>();
		tipo = _tipo;
		behavior = _behavior;
		rango_minimo = speed_movement/10;
		// The starting direction is only set while it is still 0, so a second init keeps the
		// current heading.
		if(direccion == 0)
		{
			if(behavior == 1) direccion = 1;
			if(behavior == 2) direccion = 3;
			if(behavior == 3) direccion = 1;
			if(behavior == 4) direccion = 1;
		}
		tile_actual = get_nodo(transform.position.x,transform.position.y);
	}
	GameObject get_nodo(float _x, float _y)
	{
		int[] grid = root.position_to_grid(_x,_y);
		GameObject tile = game_manager.get_nodo_caminata(grid[0],grid[1]);
		return tile;
	}
	void test_posiciones(GameObject _nodo)
	{
		_nodo.GetComponent<nodo_caminata_bh>().test_nodo();
	}
	/// <summary>
	/// Reads the blocked flag of tile_siguiente; true makes get_siguiente_tile turn instead of
	/// moving.
	/// </summary>
	bool get_nodo_caminable(GameObject _nodo)
	{
		return tile_siguiente.GetComponent<nodo_caminata_bh>().get_no_caminable_cierra();
	}

	void get_siguiente_tile()
	{

		tile_actual = get_nodo(transform.position.x,transform.position.y);
		Vector3 pos_siguiente = transform.position;
		// 1 left,   2 right,  3 up, 4 down
		switch(direccion)
		{
		case 1:
			pos_siguiente = (new Vector3(-1 * root.ancho_tile,0,0))+transform.position;
			break;
		case 2:
			pos_siguiente = (new Vector3(1 * root.ancho_tile,0,0))+transform.position;
			break;
		case 3:
			pos_siguiente = (new Vector3(0,1 * root.alto_tile,0))+transform.position;
			break;
		case 4:
			pos_siguiente = (new Vector3(0,-1 * root.alto_tile,0))+transform.position;
			break;
		default:
			pos_siguiente = transform.position;
			break;
		}
		tile_siguiente = get_nodo(pos_siguiente.x,pos_siguiente.y);
		if(!get_nodo_caminable(tile_siguiente))
		{
			tile_destino = tile_siguiente;
		}
		else
		{
			// tile_destino stays null here, so the next render_movement call retries with the new
			// direction.
			change_behavior();
		}
	}

	/// <summary>
	/// Behaviors 1 and 2 bounce along one axis; 3 turns left, up, right, down in turn; 4 turns
	/// left, down, right, up.
	/// </summary>
	void change_behavior()
	{
		if(behavior == 1)
		{
			if(direccion == 1){ direccion = 2;}
			else{ direccion = 1;}
		}
		if(behavior == 2)
		{
			if(direccion == 3){ direccion = 4;}
			else{ direccion = 3;}
		}
		if(behavior == 3)
		{
			if(direccion == 1){ direccion = 3;}
			else if(direccion == 3){ direccion = 2;}
			else if(direccion == 2){ direccion = 4;}
			else if(direccion == 4){ direccion = 1;}
		}
		if(behavior == 4)
		{
			if(direccion == 1){ direccion = 4;}
			else if(direccion == 4){ direccion = 2;}
			else if(direccion == 2){ direccion = 3;}
			else if(direccion == 3){ direccion = 1;}
		}
	}
	void render_movement()
	{
		if(tile_destino != null)
		{
			//destino
			float dest_x = tile_destino.transform.position.x;
			float dest_y = tile_destino.transform.position.y;
			//posicion actual
			float act_x = transform.position.x;
			float act_y = transform.position.y;
			// Each axis moves on its own, so a start point off both axes is approached diagonally.
			act_x = get_paso_movimiento(act_x,dest_x);
			act_y = get_paso_movimiento(act_y,dest_y);
			change_position(new Vector3(act_x,act_y,0));
			// Arrival is only detected once both axes have snapped onto the destination through
			// get_paso_movimiento.
			if(tile_destino.transform.position == transform.position)
			{
				tile_destino = null;
				get_siguiente_tile();
			}
		}
		else
		{
			get_siguiente_tile();
		}

	}

	void change_position(Vector3 _newpos)
	{
		transform.position = _newpos;
	}
	float get_paso_movimiento(float _pos_actual, float _pos_destino)
	{
		if(_pos_actual != _pos_destino)
		{
			// Snapping within a tenth of a step lets the exact arrival test succeed: 0.005 away
			// with a threshold of about 0.00696 jumps straight onto the target.
			if( Mathf.Abs(_pos_actual - _pos_destino) < rango_minimo)
			{
				 _pos_actual = _pos_destino;
			}
			else if(_pos_actual > _pos_destino)
			{
				_pos_actual -= speed_movement;
			}
			else
			{
				_pos_actual += speed_movement;
			}

		}
		return _pos_actual;
	}
	void check_ataque()
	{
		check_atake_players(); 
		check_atake_enemigos();
	}

	void check_atake_players()
	{
		
		foreach(GameObject gmo_player in GameObject.FindGameObjectsWithTag("Player"))
		{
			// Any player that game_manager reports within range 0.5 takes 99 damage with source
			// "cierra".
			if(game_manager.check_colision_range(gmo_player, gameObject, 0.5f))
			{
				gmo_player.GetComponent<player_mapa_bh>().recive_dmg(99, "cierra");
			}
		}
	}

	void check_atake_enemigos()
	{
		
		foreach(GameObject gmo_enemigo in GameObject.FindGameObjectsWithTag("enemigo"))
		{
			// Enemies take the same 99 damage under the same 0.5 range.
			if(game_manager.check_colision_range(gmo_enemigo, gameObject, 0.5f))
			{
				gmo_enemigo.GetComponent<enemigo_mapa_bh>().recive_dmg(99, "cierra");
			}
		}
	}
	// Update is called once per frame
	void Update () 
	{
		// Once game_manager reports the level won, the hazard freezes in place and stops dealing
		// damage.
		if(!game_manager.get_juego_ganado())
		{
			set_orderDibujo();
			render_movement();
			check_ataque();
		}
	}
}
