/*
 * Places an enemy on a tile grid, gives it a facing direction and builds two sets of sensed tiles:
 * a straight vision line ahead of it and a ring of listening tiles around it. A player found on
 * one of these tiles is hit once. init must run before Start, because Start builds the senses from
 * the manager, facing and position that init sets up. Damage from recive_dmg lowers hp. At zero,
 * morir frees the enemy's grid tile and clears its senses, then Update fades the sprite out and
 * deactivates the object before asking the game manager to check for victory.
 */
using System.Collections.Generic;
using UnityEngine;

public class enemigo_mapa_bh : MonoBehaviour
{
	private SpriteRenderer sp_renderer;

	private Animator body;
	/// <summary>
	/// Together with vision_x, this is the unit grid step of the facing direction, set by
	/// change_body_direction; the defaults (1, 0) mean facing right.
	/// </summary>
	private int vision_y;
	public GameObject overlay_icon;
	public SpriteRenderer overlay_icon_sp_render;

	private GameObject manager;
	private GameObject objetivo_ataque;
	private game_manager_bh game_manager;

	private int tipo = 1;
	private string direccion_mirada = "der";
	private int vision_x = 1;
	/// <summary>
	/// The vision loop runs i from 1 to 19, so at most 19 tiles are seen.
	/// </summary>
	private int longitud_vision = 20;
	/// <summary>
	/// Starting at 1, a single point of damage that is not cancelled kills the enemy.
	/// </summary>
	private int hp = 1;
	private bool animar_muerte;
	private bool muerto;
	/// <summary>
	/// These lists keep every node this enemy has marked, so clear_sentidos can unmark them;
	/// set_sentidos only appends to them.
	/// </summary>
	private List<nodo_caminata_bh> tiles_vision = new List<nodo_caminata_bh>();
	private List<nodo_caminata_bh> tiles_escucha = new List<nodo_caminata_bh>();
	private bool puede_escuchar = true;
	/// <summary>
	/// Each flag set to false makes damage of its type count as zero (see test_inmunidad_dmg).
	/// </summary>
	private bool puede_morir_daga = true;
	private bool puede_morir_cierra = true;
	private bool puede_morir_disparo = true;
	private bool puede_morir_explosion = true;
	private bool puede_ver = true;

	// =============================================================
	//
	// HP ---
	//
	// =============================================================

	public void recive_dmg(int _dmg, string _tipo)
	{
		// Only the types "daga", "disparo", "cierra" and "expl" are filtered; any other type
		// string passes its damage through unchanged. Example: hp 1 and "daga" for 1 with
		// puede_morir_daga true gives hp 0, so morir runs. The !muerto check stops later hits from
		// running morir a second time.
		if (_tipo == "daga")
			_dmg = test_inmunidad_dmg(puede_morir_daga, _dmg);
		if (_tipo == "disparo")
			_dmg = test_inmunidad_dmg(puede_morir_disparo, _dmg);
		if (_tipo == "cierra")
			_dmg = test_inmunidad_dmg(puede_morir_cierra, _dmg);
		if (_tipo == "expl")
			_dmg = test_inmunidad_dmg(puede_morir_explosion, _dmg);
		hp = hp - _dmg;

		if (hp <= 0 && !muerto)
			morir();
	}

	void morir()
	{
		// This comes before muerto is set, because change_icono_overlay_visibility ignores every
		// call once muerto is true.
		change_icono_overlay_visibility(false);
		muerto = true;
		music_manager.play_sound(music_repository.music_box.ene_die[Random.Range(0, music_repository.music_box.ene_die.Length)]);
		game_manager.crear_fx_reciclable(transform.position + new Vector3(0f, 0.4f, 0f), obj_repository_bh.instance.eff_ene_muerte, gameObject);
		puede_ver = false;
		puede_escuchar = false;
		// The grid tile is released and the senses are cleared before refresh_vision, so the
		// refresh no longer sees this enemy or its tiles.
		unblock_lugar_enemigo();
		clear_sentidos();
		animar_muerte = true;
		game_manager.refresh_vision();
	}

	public int get_hp()
	{
		return hp;
	}

	/// <summary>
	/// The flag means "can be hurt": true returns the damage unchanged, false returns 0.
	/// </summary>
	int test_inmunidad_dmg(bool _resistencia, int _dmg)
	{
		if (!_resistencia)
			return 0;
		return _dmg;
	}

	// =============================================================
	//
	// DIBUJO ---
	//
	// =============================================================

	public void change_icono_overlay_visibility(bool _estado)
	{
		if (!muerto)
			overlay_icon_sp_render.enabled = _estado;
	}

	void set_orderDibujo()
	{
		// Both values come from the same position; the second argument, 0 for the body and 1 for
		// the icon, gives them separate sort orders.
		sp_renderer.sortingOrder = root.calculate_depth_value(transform.position, 0);
		overlay_icon_sp_render.sortingOrder = root.calculate_depth_value(transform.position, 1);
	}

	/// <summary>
	/// Behavior codes 7 to 10 choose the starting facing; any other code keeps the default "der".
	/// </summary>
	public void init(int _tipo, int _behavior)
	{
		sp_renderer = GetComponent<SpriteRenderer>();
		set_orderDibujo();
		sp_renderer.sortingLayerName = "objetos";
		body = GetComponent<Animator>();
		manager = GameObject.FindGameObjectWithTag("manager");
		game_manager = manager.GetComponent<game_manager_bh>();
		tipo = _tipo;

		switch (_behavior)
		{
			case 7:
				direccion_mirada = "der";
				break;
			case 8:
				direccion_mirada = "izq";
				break;
			case 9:
				direccion_mirada = "up";
				break;
			case 10:
				direccion_mirada = "down";
				break;
		}
		change_body_direction(direccion_mirada);
		// Marks the node under the enemy with set_enemigo(true); morir undoes this through
		// unblock_lugar_enemigo.
		block_lugar_enemigo();
	}

	void Start()
	{
		set_sentidos();
	}

	public void refresh_sentidos()
	{
		set_sentidos();
		check_ataque();
	}

	public void clear_sentidos()
	{
		foreach (nodo_caminata_bh i in tiles_vision)
			i.clear_sentidos();
		tiles_vision.Clear();

		foreach (nodo_caminata_bh i in tiles_escucha)
			i.clear_sentidos();
		tiles_escucha.Clear();
	}

	/// <summary>
	/// A null player does nothing.
	/// </summary>
	public void change_sentidos_visivility(GameObject _player)
	{
		if (_player != null)
		{
			foreach (nodo_caminata_bh i in tiles_vision)
				i.check_player_visivility(_player);

			foreach (nodo_caminata_bh i in tiles_escucha)
				i.check_player_visivility(_player);
		}
	}

	// =============================================================
	//
	// ATAQUE ---
	//
	// =============================================================

	public void check_ataque()
	{
		// Checks every object tagged "Player".
		foreach (GameObject p in GameObject.FindGameObjectsWithTag("Player"))
			check_ataque_player(p);
	}

	public void check_ataque_player(GameObject _aux_player)
	{
		// A match means the player lies within 0.1 of a sensed tile in 2D. Vision tiles are always
		// checked; listening tiles are checked only when the player's get_atributos_caminata()[3]
		// is false.
		foreach (nodo_caminata_bh i in tiles_vision)
			if (root.check_position2D_with_range(_aux_player.transform.position, i.transform.position, 0.1f))
				ataca_player(_aux_player);

		if (!_aux_player.GetComponent<player_mapa_bh>().get_atributos_caminata()[3])
			foreach (nodo_caminata_bh i in tiles_escucha)
				if (root.check_position2D_with_range(_aux_player.transform.position, i.transform.position, 0.1f))
					ataca_player(_aux_player);
	}

	void ataca_player(GameObject _aux_player)
	{
		// objetivo_ataque keeps the last player attacked, so the same player is not attacked again
		// right after; nothing in this class resets it.
		if (_aux_player != null && objetivo_ataque != _aux_player)
		{
			check_direccion_mirada(_aux_player.transform.position);
			body.SetTrigger("golpe");
			music_manager.play_sound(music_repository.music_box.fx_disparo);
			_aux_player.GetComponent<player_mapa_bh>().recive_dmg(1, "disparo");
			objetivo_ataque = _aux_player;
		}
	}

	void check_direccion_mirada(Vector3 _posi)
	{
		float _dif = 0.01f;

		string nueva_direccion = "nada";
		float _aux_posi_x = _posi.x;
		float _aux_posi_y = _posi.y;

		// The vertical test runs first and the horizontal test can overwrite it, so a diagonal
		// offset ends up facing sideways. Example: a target at (+2, +1) gives "up", then "der".
		// Differences of 0.01 or less are ignored, so a target at the same spot leaves "nada" and
		// the facing does not change.
		if (Mathf.Abs(transform.position.y - _aux_posi_y) > _dif)
		{
			if (_aux_posi_y > transform.position.y)
				nueva_direccion = "up";

			if (_aux_posi_y < transform.position.y)
				nueva_direccion = "down";
		}

		if (Mathf.Abs(transform.position.x - _aux_posi_x) > _dif)
		{
			if (_aux_posi_x > transform.position.x)
				nueva_direccion = "der";

			if (_aux_posi_x < transform.position.x)
				nueva_direccion = "izq";
		}

		if (nueva_direccion != direccion_mirada && nueva_direccion != "nada")
		{
			change_body_direction(nueva_direccion);
			direccion_mirada = nueva_direccion;
		}
	}

	/// <summary>
	/// "izq" mirrors the sprite by setting localScale.x to -1. "up" and "down" leave localScale as
	/// it was.
	/// </summary>
	void change_body_direction(string _tipo)
	{
		switch (_tipo)
		{
			case "down":
				body.SetLayerWeight(1, 0f);
				body.SetLayerWeight(2, 0f);
				vision_x = 0;
				vision_y = -1;
				break;
			case "der":
				body.SetLayerWeight(1, 1f);
				body.SetLayerWeight(2, 0f);
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				vision_x = 1;
				vision_y = 0;
				break;
			case "izq":
				body.SetLayerWeight(1, 1f);
				body.SetLayerWeight(2, 0f);
				gameObject.transform.localScale = new Vector3(-1f, 1f, 1f);
				vision_x = -1;
				vision_y = 0;
				break;
			case "up":
				body.SetLayerWeight(1, 0f);
				body.SetLayerWeight(2, 1f);
				vision_x = 0;
				vision_y = 1;
				break;
		}
	}

	// =============================================================
	//
	// SENTIDOS ---
	//
	// =============================================================

	void set_sentidos()
	{
		int aux_x = 0;
		int aux_y = 0;

		if (puede_ver)
		{
			// The ray stops at the first tile that is missing or fails try_add_nodo_vision.
			// Example: facing "der", with tiles +1 and +2 passing and +3 failing, two vision tiles
			// are kept.
			for (int i = 1; i < longitud_vision; i++)
			{
				aux_x = vision_x * i;
				aux_y = vision_y * i;

				if (try_add_nodo_vision(aux_x, aux_y))
					continue;
				break;
			}
		}

		if (puede_escuchar)
		{
			aux_x = 0;
			aux_y = 1;
			bool up = try_add_nodo_escucha(aux_x, aux_y);

			aux_x = 0;
			aux_y = -1;
			bool down = try_add_nodo_escucha(aux_x, aux_y);

			aux_x = 1;
			aux_y = 0;
			bool der = try_add_nodo_escucha(aux_x, aux_y);

			aux_x = -1;
			aux_y = 0;
			bool izq = try_add_nodo_escucha(aux_x, aux_y);

			// Each diagonal is tried only if at least one of its two neighbouring straight tiles
			// was added. Example: if only "der" passed, (1,1) and (1,-1) are tried, while (-1,-1)
			// and (-1,1) are not.
			if (der || up)
			{
				aux_x = 1;
				aux_y = 1;
				try_add_nodo_escucha(aux_x, aux_y);
			}

			if (der || down)
			{
				aux_x = 1;
				aux_y = -1;
				try_add_nodo_escucha(aux_x, aux_y);
			}

			if (izq || down)
			{
				aux_x = -1;
				aux_y = -1;
				try_add_nodo_escucha(aux_x, aux_y);
			}

			if (izq || up)
			{
				aux_x = -1;
				aux_y = 1;
				try_add_nodo_escucha(aux_x, aux_y);
			}
		}
	}

	void block_lugar_enemigo()
	{
		int[] _aux_posi = root.position_to_grid(transform.position.x, transform.position.y);
		GameObject aux_obj = manager.GetComponent<game_manager_bh>().get_nodo_caminata(_aux_posi[0], _aux_posi[1]);
		nodo_caminata_bh aux_nodo = aux_obj.GetComponent<nodo_caminata_bh>();
		aux_nodo.set_enemigo(true);
	}

	void unblock_lugar_enemigo()
	{
		int[] _aux_posi = root.position_to_grid(transform.position.x, transform.position.y);
		GameObject aux_obj = manager.GetComponent<game_manager_bh>().get_nodo_caminata(_aux_posi[0], _aux_posi[1]);
		nodo_caminata_bh aux_nodo = aux_obj.GetComponent<nodo_caminata_bh>();
		aux_nodo.set_enemigo(false);
	}

	// =============================================================
	//
	// ADD SENTIDOS ---
	//
	// =============================================================

	bool try_add_nodo_vision(int _x, int _y)
	{
		// The offset in tiles is scaled by the tile size into a world position, then converted
		// back to grid indices.
		int[] _aux_posi = root.position_to_grid(transform.position.x + (_x * root.ancho_tile), transform.position.y + (_y * root.alto_tile));
		GameObject aux_obj = manager.GetComponent<game_manager_bh>().get_nodo_caminata(_aux_posi[0], _aux_posi[1]);

		if (aux_obj != null)
		{
			nodo_caminata_bh aux_nodo = aux_obj.GetComponent<nodo_caminata_bh>();
			bool[] atributos = aux_nodo.get_nodo();

			// A node is added only if it exists and get_nodo()[1] is true; a false result is what
			// ends the vision ray.
			if (atributos[1])
			{
				tiles_vision.Add(aux_nodo);
				aux_nodo.set_vision(true);
				// Each new node at once checks the current player's visibility.
				aux_nodo.check_player_visivility(game_manager.get_player());
				return true;
			}
			else
				return false;
		}
		else
			return false;
	}

	bool try_add_nodo_escucha(int _x, int _y)
	{
		// Works like try_add_nodo_vision, except that it marks the node with set_escucha and
		// stores it in tiles_escucha.
		int[] _aux_posi = root.position_to_grid(transform.position.x + (_x * root.ancho_tile), transform.position.y + (_y * root.alto_tile));
		GameObject aux_obj = manager.GetComponent<game_manager_bh>().get_nodo_caminata(_aux_posi[0], _aux_posi[1]);

		if (aux_obj != null)
		{
			nodo_caminata_bh aux_nodo = aux_obj.GetComponent<nodo_caminata_bh>();
			bool[] atributos = aux_nodo.get_nodo();

			if (atributos[1])
			{
				tiles_escucha.Add(aux_nodo);
				aux_nodo.set_escucha(true);
				aux_nodo.check_player_visivility(game_manager.get_player());
				return true;
			}
			else
				return false;
		}
		else
			return false;
	}

	// =============================================================
	//
	// UPDATE ---
	//
	// =============================================================

	void Update()
	{
		if (animar_muerte)
			fade();
	}

	void fade()
	{
		float _alfa = sp_renderer.color.a;

		if (_alfa > 0)
		{
			// Alpha drops by 0.025 each frame, so from 1 the fade takes about 40 frames, depending
			// on frame rate. On the frame after alpha reaches 0, the object is deactivated and
			// check_victoria runs.
			_alfa -= 0.025f;
			root.change_alpha(_alfa, sp_renderer);
		}
		else
		{
			animar_muerte = false;
			gameObject.SetActive(false);
			game_manager.check_victoria();
		}
	}

	void finish_golpe()
	{
		music_manager.play_sound(music_repository.music_box.ene_att[Random.Range(0, music_repository.music_box.ene_att.Length)]);
	}
}
