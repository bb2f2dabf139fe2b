/*
 * Moves a 2D map camera and turns mouse clicks into game actions. Each frame, Update runs
 * check_cam for input unless the manager's pause option is on, and render_movement runs either
 * way. In free mode, a press starts a drag that sets destino from mouse travel scaled by 1/50. On
 * release the camera keeps gliding with inertia that decays by friction, and a press and release
 * with almost no travel counts as a tap. Outside free mode the camera eases toward follow_target,
 * and each release goes to click_on_game. Every move is clamped to root's camera limits.
 */
using UnityEngine;

public class camara_free_movement : MonoBehaviour {
	/// <summary>
	/// destino is the point the camera eases toward; x and y hold the current smoothed coordinates
	/// that render_movement writes to the transform.
	/// </summary>
	private Vector3 destino;
	
	/// <summary>
	/// Easing divisor: each frame closes 1/camera_speed of the remaining gap, so 2 halves it (a gap
	/// of 4 becomes 2, then 1).
	/// </summary>
	private float camera_speed=2f;
	private float x;
	private float y;
	private bool free_movement=true;
	private bool phone_movement=true;
	private bool move_player_at_freecam = true;
	private bool draging;
	private bool mouse_over_hud;
	private Vector3 mouse_start_drag;
	private Vector3 mouse_end_drag;
	private Vector3 position_start_drag;
	private Vector3 pos_mouse_to_world;
	private float inertia_x;
	private float inertia_y;
	/// <summary>
	/// Inertia is multiplied by friction each frame and stops once its magnitude is at or below
	/// min_inertia; for example 0.5 becomes 0.45, then 0.405.
	/// </summary>
	private float friction=0.9f;
	private float min_inertia=0.001f;
	private GameObject follow_target;
	private GameObject btn_camara;
	private game_manager_bh game_manager;
	
	void Start () {
		game_manager=GameObject.FindGameObjectWithTag("manager").GetComponent<game_manager_bh>();
		
		x=gameObject.transform.position.x;
		y=gameObject.transform.position.y;
		destino=transform.position;
	}
	
	/// <summary>
	/// Resetting destino and inertia keeps the camera where it is instead of resuming an old drag
	/// or glide after the mode changes.
	/// </summary>
	public void set_free_movement(bool _free)
	{
		free_movement = _free;
		destino = transform.position;
		inertia_x=0;
		inertia_y=0;
	}
	
	public void set_btn_camara(GameObject _obj)
	{
		btn_camara=_obj;
	}
	
	/// <summary>
	/// The camera button toggles only when three things hold: moving the player in freecam is off,
	/// a button was registered through set_btn_camara, and free mode is on.
	/// </summary>
	public void click_btn_camara()
	{
		if(!move_player_at_freecam)
		if(btn_camara!=null )
			if(free_movement)
			btn_camara.GetComponent<btn_camara_free>().change_free_movement();
	}
	
	/// <summary>
	/// Setting x and y directly makes the camera jump to the position rather than ease toward it;
	/// render_movement still clamps the result.
	/// </summary>
	public void goto_position(Vector3 _pos)
	{
		destino=_pos;

			x=destino.x;
			y=destino.y;

	}
	public void goto_position(GameObject _pos)
	{
		destino=_pos.transform.position;
		
		x=destino.x;
		y=destino.y;
	}
	
	public bool get_free_movement()
	{
		return free_movement;
	}
	
	private void render_movement()
	{
		// Only one source drives x and y each frame: drag easing, inertia glide, click-target
		// easing, or the follow target. With free mode off and no target, the camera is only
		// re-clamped.
		if(free_movement)
		{
			if(phone_movement)
			{
				if(draging )
				{
					x+=(destino.x-x)/camera_speed;
					y+=(destino.y-y)/camera_speed;
				}
				else
				{	
					if(Mathf.Abs(inertia_x) >min_inertia)
					{
						x+=inertia_x;
						inertia_x*=friction;
					}
					if(Mathf.Abs(inertia_y) >min_inertia)
					{
						y+=inertia_y;
						inertia_y*=friction;
					}
				}
			}
			else
			{
				x+=(destino.x-x)/camera_speed;
				y+=(destino.y-y)/camera_speed;
			}
		}
		else if(follow_target!=null)
		{
			x+=(follow_target.transform.position.x-x)/camera_speed;
			y+=(follow_target.transform.position.y-y)/camera_speed;
		}
		
		check_bounds();
		transform.position=new Vector3(x,y,-10);
	}
	
	private void check_bounds()
	{
		// Treats x±camara_ancho and y±camara_altura as the view's edges. The else-if lets the min
		// limit win on x when the view is wider than the map, while on y both checks run, so the
		// max limit wins.
		if(x-root.camara_ancho<root.cam_min_x)
			x=root.cam_min_x+root.camara_ancho;
		else if(x+root.camara_ancho>root.cam_max_x)
			x=root.cam_max_x-root.camara_ancho;
		
		if(y-root.camara_altura < root.cam_min_y)
			y=root.cam_min_y + root.camara_altura;
		if(y+root.camara_altura > root.cam_max_y)
			y=root.cam_max_y-root.camara_altura;
	}
	
	public bool get_follow()
	{
		if(follow_target==null)
			return false;
		return true;
	}
	
	public void follow(GameObject _target)
	{
		follow_target=_target;
	}
	
	private void click_on_game()
	{
		// No click is handled once the game is lost or won.
		if(game_manager.get_juego_perdido() || game_manager.get_juego_ganado())
		{
			return;
		}
		
		if(Input.GetMouseButtonUp (0))
		{
			Vector3 _posi=GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
			
			// The order sets priority (movable object, then lever, then player), and the first hit
			// consumes the click.
			if(check_if_click_objeto_mobil(_posi))
				return;
			if(check_if_click_palanca(_posi))
				return;
			if(check_if_click_player(_posi))
				return;
			
			check_mouse_over_hud(_posi.x,_posi.y);
			GameObject _player = game_manager.get_player();
			// A click that lands on the HUD never moves or aims the player.
			if(_player!=null && !mouse_over_hud)
			{
				bool[] _att_types = _player.GetComponent<player_mapa_bh>().get_atributos_armas();
				
				// With a melee weapon, the click only sets or clears the enemy target. With ranged
				// ammo left, clicking an enemy fires and any other spot paths there. Without
				// ranged ammo, the player paths to the click even after a melee target was set.
				if(_att_types[(int)player_mapa_bh.att_types.melee])
				{
					check_if_click_enemigo(_posi,_player);
				}
				if(_att_types[(int)player_mapa_bh.att_types.ranged] && _player.GetComponent<player_mapa_bh>().get_cant_disparos()>0)
				{
					if(check_if_click_enemigo(_posi,_player))
					{
						_player.GetComponent<player_mapa_bh>().ejecura_disparo();
					}
					else
					{
						_player.GetComponent<player_mapa_bh>().busca_camino(GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition));
					}
				}
				else
				{
					_player.GetComponent<player_mapa_bh>().busca_camino(GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition));
				}
			}
		}
	}
	
	/// <summary>
	/// Picks the first enemy with hp above zero within half a tile of the clicked node and stores
	/// it as the player's target, or clears the target. With no node at that spot it returns false
	/// and leaves the target unchanged.
	/// </summary>
	private bool check_if_click_enemigo(Vector3 _posi,GameObject _player)
	{
		GameObject _n = get_nodo(_posi.x,_posi.y);
		if(_n==null)
			return false;
		
		GameObject[] enemigos=GameObject.FindGameObjectsWithTag("enemigo");
		
		for(int k=0;k<enemigos.Length;k++)
		{
			if(root.check_position2D_with_range(enemigos[k].transform.position,_n.transform.position,root.ancho_tile/2))
			{
				if(enemigos[k].GetComponent<enemigo_mapa_bh>().get_hp()>0)
				{
					_player.GetComponent<player_mapa_bh>().set_objetivo_enemigo(enemigos[k]);
					return true;
				}
			}
		}
		_player.GetComponent<player_mapa_bh>().set_objetivo_enemigo(null);
		return false;
	}
	
	/// <summary>
	/// Uses the same node-proximity test as the enemy check, but only selects objects whose
	/// check_button returns true.
	/// </summary>
	private bool check_if_click_objeto_mobil(Vector3 _posi)
	{
		GameObject _n = get_nodo(_posi.x,_posi.y);
		if(_n==null)
			return false;
		
		GameObject[] objetos=GameObject.FindGameObjectsWithTag("objeto_movil");
		
		for(int k=0;k<objetos.Length;k++)
		{
			if(root.check_position2D_with_range(objetos[k].transform.position,_n.transform.position,root.ancho_tile/2))
			{
				if(objetos[k].GetComponent<objeto_movil_mapa_bh>().check_button())
				{
					objetos[k].GetComponent<objeto_movil_mapa_bh>().select_from_click();
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Lever counterpart of check_if_click_objeto_mobil, with the same half-tile test and
	/// check_button gate.
	/// </summary>
	private bool check_if_click_palanca(Vector3 _posi)
	{
		GameObject _n = get_nodo(_posi.x,_posi.y);
		if(_n==null)
			return false;
		
		GameObject[] _palanca=GameObject.FindGameObjectsWithTag("palanca");
		
		for(int k=0;k<_palanca.Length;k++)
		{
			if(root.check_position2D_with_range(_palanca[k].transform.position,_n.transform.position,root.ancho_tile/2))
			{
				if(_palanca[k].GetComponent<palanca>().check_button())
				{
					_palanca[k].GetComponent<palanca>().select_from_click();
					return true;
				}
			}
		}
		return false;
	}
	
	private bool check_if_click_player(Vector3 _posi)
	{
		GameObject _n = get_nodo(_posi.x,_posi.y);
		if(_n==null)
			return false;
		
		// Player-tagged objects are searched only when the node reports a player on it.
		if(_n.GetComponent<nodo_caminata_bh>().get_player())
		{
			GameObject[] _player=GameObject.FindGameObjectsWithTag("Player");
			
			for(int k=0;k<_player.Length;k++)
			{
				if(root.check_position2D_with_range(_player[k].transform.position,_n.transform.position,root.ancho_tile/2))
				{
					_player[k].GetComponent<player_mapa_bh>().select_from_click();
					return true;
				}
			}
		}
		return false;
	}
	
	private void check_mouse_over_hud(float _xx,float _yy)
	{
		// If no GUI-tagged object exists, mouse_over_hud keeps its previous value.
		GameObject _hud = GameObject.FindGameObjectWithTag("GUI");
		
		if(_hud!=null)
			mouse_over_hud = _hud.GetComponent<hud_juego_mapa>().check_mouse_overlap(_xx,_yy);
	}
	void Update () {
		if(!game_manager.get_pause_opt())
			check_cam();
		else
			render_movement();
	}
	
	void check_cam()
	{
		if(free_movement)
		{
			if(phone_movement)
			{
				if(Input.GetMouseButtonDown(0))
				{
					pos_mouse_to_world=GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
					
					check_mouse_over_hud(pos_mouse_to_world.x,pos_mouse_to_world.y);
					
					if(!mouse_over_hud)
					{
						mouse_start_drag=Input.mousePosition;
						
						position_start_drag=transform.position ;
						
						// Screen pixels divided by 50 become world units, so 100 px of mouse
						// travel shifts destino by 2 units in the opposite direction.
						mouse_start_drag=mouse_start_drag/50;
	
						draging=true;
					}
				}
				
				if(Input.GetMouseButtonUp(0) && draging)
				{
					// On release, the remaining easing gap becomes the glide velocity; for
					// example, destino 0.6 ahead of x gives inertia_x 0.6.
					draging=false;
					
					//---------INERTIA
					inertia_x=destino.x-x;
					inertia_y=destino.y-y;
					
					// Travel under 0.1 (about 5 px at the /50 scale) counts as a tap. A tap on the
					// player toggles the camera mode; any other tap cancels inertia and, if
					// enabled, goes to click_on_game.
					if((mouse_start_drag-mouse_end_drag).magnitude<0.1f)
					{
						if(!check_select_player_freecam())
						{
						
							inertia_x=0;
							inertia_y=0;

							if(move_player_at_freecam)
							{
							click_on_game();
							}
						}
					}
				}
				
				if(draging)
				{
					mouse_end_drag=Input.mousePosition/50;
					
					destino=position_start_drag+ (mouse_start_drag-mouse_end_drag);
				}	
				
			}
			else
			{
				// In non-drag mode, each press may select the player and sets destino to the
				// clicked point, which render_movement then eases toward.
				if(Input.GetMouseButtonDown(0))
				{
					check_select_player_freecam();
					destino=GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
					
				}
			}
		}
		else
		{
			click_on_game();
		}
		
		
		
		render_movement();
		
	}
	
	private bool check_select_player_freecam()
	{
		Vector3 _posi=GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
			
		if(check_if_click_player(_posi))
		{
			click_btn_camara();
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Converts world coordinates to grid indices through root and asks the manager for the walking
	/// node there. The result may be null, which the click checks treat as no hit.
	/// </summary>
	private GameObject get_nodo(float _x,float _y)
	{
		int[] _pgrid=root.position_to_grid(_x,_y);		
		GameObject _nodo = game_manager.get_nodo_caminata(_pgrid[0],_pgrid[1]);
		
		return _nodo;
	}
}
