// La parte del host: lo que darian las escenas, prefabs, sprites y clips de Unity, con graficos y sonidos en blanco.
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds one scene at a time into the current scene. splash also creates the objects and prefabs
/// that the later scenes rely on: the music repository, the object repository and the footprint
/// prefab.
/// </summary>
public static class escenas {

	/// <summary>
	/// Footprint prefab, made by prefabs during splash and handed to the game manager in juego; it
	/// stays null if juego is built before splash has run.
	/// </summary>
	static GameObject pisada;

	/// <summary>
	/// Any name not listed falls through every case and builds nothing, leaving an empty scene.
	/// </summary>
	public static void construir(string _nombre){
		switch (_nombre){
			case "splash": splash(); break;
			case "main_menu": main_menu(); break;
			case "juego": juego(); break;
			// The credits picture also gets pasa_creditos_bh; it is the only one of the three
			// back-button screens given a script of its own.
			case "credits": pantalla_con_vuelta("creditos_texto").AddComponent<pasa_creditos_bh>(); break;
			case "buy_game": pantalla_con_vuelta("comprar_juego"); break;
			case "ending": pantalla_con_vuelta("final"); break;
		}
	}

	// ---------------------------------------------------------- ayudas

	static GameObject nuevo(string _nombre, Transform _padre, float _x, float _y, float _z = 0, string _tag = null){
		// Creates a named, optionally tagged object under _padre (null leaves it at the root) at
		// local coordinates. The z value matters for clicks, because the engine picks the collider
		// with the lowest z under the mouse.
		GameObject _g = new GameObject(_nombre);
		if(_tag != null) _g.tag = _tag;
		// The parent is set before localPosition so the coordinates are taken relative to _padre.
		_g.transform.parent = _padre;
		_g.transform.localPosition = new Vector3(_x, _y, _z);
		return _g;
	}

	/// <summary>
	/// Adds a renderer with a blank sprite named _sprite; its width and height in world units are
	/// what the renderer's bounds report.
	/// </summary>
	static SpriteRenderer dibujo(GameObject _g, string _sprite, float _ancho = 1.391f, float _alto = 1.391f){
		SpriteRenderer _r = _g.AddComponent<SpriteRenderer>();
		_r.sprite = new Sprite(_sprite, _ancho, _alto);
		return _r;
	}

	static BoxCollider2D caja(GameObject _g, float _ancho, float _alto){
		// The box is centred on the object unless a caller sets an offset afterwards; mouse points
		// are tested against this size.
		BoxCollider2D _c = _g.AddComponent<BoxCollider2D>();
		_c.size = new Vector2(_ancho, _alto);
		return _c;
	}

	// boton: dibujo, collider y su script
	static T boton<T>(string _nombre, Transform _padre, float _x, float _y, float _z = -0.1f) where T : MonoBehaviour, new(){
		// Buttons default to z -0.1, so they sit in front of pictures at z 0 and win the mouse
		// pick; the sprite and the 1.2 by 1.2 collider both take the object's name.
		GameObject _g = nuevo(_nombre, _padre, _x, _y, _z);
		dibujo(_g, _nombre, 1.2f, 1.2f);
		caja(_g, 1.2f, 1.2f);
		// Start only runs on the next engine frame, so fields the caller fills on the returned
		// script are in place before it starts.
		return _g.AddComponent<T>();
	}

	static Sprite[] dibujos(string _prefijo, int _cantidad){
		// Names run prefix_0 to prefix_(n-1): dibujos("estrellas", 4) gives estrellas_0 to
		// estrellas_3, and a count of zero gives an empty array.
		return Enumerable.Range(0, _cantidad).Select(i => new Sprite(_prefijo + "_" + i)).ToArray();
	}

	static RuntimeAnimatorController animacion(string _nombre, params (string trigger, int frames, string evento)[] _clips){
		// Each tuple is one clip. A null trigger marks the clip the Animator plays on its own.
		// When a clip's frames run out, its event is sent as a message to the object's scripts.
		RuntimeAnimatorController _c = new RuntimeAnimatorController(_nombre);
		foreach (var _clip in _clips){
			_c.clips.Add(new RuntimeAnimatorController.Clip { trigger = _clip.trigger, frames = _clip.frames, evento = _clip.evento });
		}
		return _c;
	}

	static GameObject prefab(string _nombre, string _tag = null){
		// The tag is given at creation, before Engine.Prefab marks the object as an asset kept out
		// of the scene.
		return Engine.Prefab(nuevo(_nombre, null, 0, 0, 0, _tag));
	}

	static Camera camara(float _x, float _y){
		// Every scene built here creates exactly one of these, and Camera.main finds it by the
		// MainCamera tag.
		GameObject _g = nuevo("Main Camera", null, _x, _y, -10, "MainCamera");
		return _g.AddComponent<Camera>();
	}

	static GameObject pantalla_con_vuelta(string _texto){
		camara(0, 0);
		// One 16 by 8 picture with a back button at (7, -4). The picture object is returned so a
		// caller can add a script to it, as credits does.
		GameObject _g = nuevo(_texto, null, 0, 0);
		dibujo(_g, _texto, 16, 8);
		boton<btn_back>("btn_back", null, 7, -4);
		return _g;
	}

	// ---------------------------------------------------------- escenas

	static void splash(){
		camara(0, 0);
		dibujo(nuevo("splash", null, 0, 0), "splash", 17.8f, 10);
		// Besides the splash picture, this scene creates the shared objects: root, the GAv3
		// object, the music repository and the object repository with its prefabs.
		nuevo("root", null, 0, 0).AddComponent<root>();
		nuevo("GAv3", null, 0, 0).AddComponent<GoogleAnalyticsV3>();

		GameObject _musica = nuevo("music_repository", null, 0, 0);
		_musica.AddComponent<AudioSource>();
		music_repository _mr = _musica.AddComponent<music_repository>();
		// Reflection over the public fields gives every AudioClip field a blank clip named after
		// the field, and every AudioClip[] field two clips, name_0 and name_1; fields of other
		// types are left untouched.
		foreach (var _campo in typeof(music_repository).GetFields()){
			if(_campo.FieldType == typeof(AudioClip)) _campo.SetValue(_mr, new AudioClip(_campo.Name));
			if(_campo.FieldType == typeof(AudioClip[])) _campo.SetValue(_mr, new[]{ new AudioClip(_campo.Name + "_0"), new AudioClip(_campo.Name + "_1") });
		}

		obj_repository_bh _repo = nuevo("obj_repository", null, 0, 0).AddComponent<obj_repository_bh>();
		prefabs(_repo);
	}

	static void main_menu(){
		// The camera starts at y 20, over the title and main buttons. camara_lvl_select is handed
		// the floor, player icon, level menu, help text and small options button it works with.
		Camera _cam = camara(0, 20);
		camara_lvl_select _caida = _cam.gameObject.AddComponent<camara_lvl_select>();
		_caida.piso = nuevo("piso", null, 0, 0);

		//elementos del menu principal que se esconden al jugar
		GameObject _titulo = nuevo("titulo", null, 0, 22.5f);
		dibujo(_titulo, "titulo", 8, 2);
		btn_play _play = boton<btn_play>("btn_play", null, 0, 20, 0);
		// The mouse detection collider is the 1.2 by 1.2 box that boton created.
		_play.deteccion_mouse = _play.GetComponent<BoxCollider2D>();
		esconde_elementos_main_menu _hider = nuevo("hider", null, 0, 0).AddComponent<esconde_elementos_main_menu>();
		// btn_play holds the hider's object, whose list holds the title and the five main buttons:
		// play, options, credits, more games and exit.
		_play.hider = _hider.gameObject;
		_hider.lista_objetos = new GameObject[]{
			_titulo, _play.gameObject,
			boton<btn_options>("btn_options", null, -3, 18.5f, 0).gameObject,
			boton<btn_credits>("btn_credits", null, 0, 18.5f, 0).gameObject,
			boton<btn_more_games>("btn_more_games", null, 3, 18.5f, 0).gameObject,
			boton<exit_game>("btn_exit", null, 0, 17, 0).gameObject
		};

		//mundos y el icono del jugador
		float[] _x_mundo = { -3, 0, 3, 0, -3, 0, 3, 0 };
		// The eight world nodes zigzag through x -3, 0, 3, 0 and rise 2.5 per world from y 3, so
		// world 8 sits at (0, 20.5).
		GameObject[] _mundos = new GameObject[8];
		for (int i = 0; i < 8; i++){
			nodo_mundo_sc _nodo = boton<nodo_mundo_sc>("mundo_" + (i + 1), null, _x_mundo[i], 3 + i * 2.5f, 0);
			_nodo.tag = "nodo_mundo";
			_nodo.mundo = i + 1;
			if(i > 0){
				// Each path piece sits halfway between a node and the previous one, behind both at
				// z 0.5. For world 2 that is x (0 + -3) / 2 = -1.5 and y 1.75 + 2.5 = 4.25, midway
				// between y 3 and 5.5. World 1 has no path.
				_nodo.camino = nuevo("camino_" + (i + 1), null, (_x_mundo[i] + _x_mundo[i - 1]) / 2, 1.75f + i * 2.5f, 0.5f);
				dibujo(_nodo.camino, "camino", 1, 2.5f);
			}
			_mundos[i] = _nodo.gameObject;
		}
		// The icon starts at the origin with the Player tag, at z -0.5 in front of the nodes.
		GameObject _icono = nuevo("icono_player", null, 0, 0, -0.5f, "Player");
		icono_personaje_sprite_changer _personajes = _icono.AddComponent<icono_personaje_sprite_changer>();
		// The icon shows the one-player sprite first; the two- and three-player sprites are kept
		// for the sprite changer.
		_personajes.sp_renderer = dibujo(_icono, "un_jugador", 1, 1);
		_personajes.dos_jugadores = new Sprite("dos_jugadores");
		_personajes.tres_jugadores = new Sprite("tres_jugadores");
		_icono.AddComponent<icono_player_bh>().nodos_mundos = _mundos;
		_caida.player = _icono;

		//menu de niveles, sube cuando se muestra
		GameObject _menu = nuevo("menu_niveles", null, 0, -20);
		dibujo(_menu, "menu_niveles", 17.8f, 3);
		menu_niveles_bh _menu_bh = _menu.AddComponent<menu_niveles_bh>();
		// Child positions are relative to the menu, so its icon stays at (-8, 2.5) on the bar
		// wherever the menu moves.
		_menu_bh.icono_mundo_sp_render = dibujo(nuevo("icono_mundo", _menu.transform, -8, 2.5f, -1), "icono_mundo", 1, 1);
		// One world icon sprite per world, icono_mundo_0 to icono_mundo_7.
		_menu_bh.icono_mundo_sprites = dibujos("icono_mundo", 8);
		// A single diamond, parked at x -30 off the left of the bar, is shared by all eight level
		// nodes.
		GameObject _diamante = nuevo("diamante", _menu.transform, -30, 0, -1.5f);
		dibujo(_diamante, "diamante", 0.5f, 0.5f);
		for (int i = 0; i < 8; i++){
			// The level buttons sit at x -6.3 + 1.8 i, so level 1 is at -6.3 and level 8 at 6.3,
			// each at z -1 in front of the bar.
			nodo_nivel_bh _nivel = boton<nodo_nivel_bh>("nivel_" + (i + 1), _menu.transform, -6.3f + i * 1.8f, 2.5f, -1);
			_nivel.tag = "nodos_niveles";
			_nivel.nivel = i + 1;
			_nivel.animador = _nivel.gameObject.AddComponent<Animator>();
			_nivel.graf_estrellas = new GameObject[3];
			// Three star slots 0.4 apart under each level, at x -0.4, 0 and 0.4.
			for (int e = 0; e < 3; e++){
				_nivel.graf_estrellas[e] = nuevo("estrella", _nivel.transform, -0.4f + e * 0.4f, -0.7f, -0.1f);
				dibujo(_nivel.graf_estrellas[e], "estrella_nivel", 0.4f, 0.4f);
			}
			_nivel.medalla = nuevo("medalla", _nivel.transform, 0.5f, 0.5f, -0.1f);
			dibujo(_nivel.medalla, "medalla", 0.4f, 0.4f);
			_nivel.medalla_hard = new Sprite("medalla_hard");
			_nivel.medalla_hardcore = new Sprite("medalla_hardcore");
			_nivel.nivel_bloqueado = new Sprite("nivel_bloqueado");
			_nivel.nivel_echo = new Sprite("nivel_echo");
			_nivel.nivel_siguiente = new Sprite("nivel_siguiente");
			_nivel.diamante = _diamante;
		}
		_caida.menu_niveles = _menu;

		//boton chico de opciones y texto de ayuda, con la camara
		GameObject _opt = boton<btn_options>("btn_opt_chico", _cam.transform, 0, 0, 10).gameObject;
		// Both this button and the help text are children of the camera at local z 10, so they
		// follow the view; with the camera at z -10 their world z is 0.
		_opt.AddComponent<init_btn_opt_volatil>();
		_caida.btn_opt_chico = _opt;
		_caida.texto_help = nuevo("texto_help", _cam.transform, 0, 3.5f, 10);
		dibujo(_caida.texto_help, "texto_help", 8, 1);
		_caida.texto_help.AddComponent<fade_in>();
		// The help text starts hidden, with fade_in already attached for when it is shown.
		_caida.texto_help.SetActive(false);
	}

	static void juego(){
		// The game camera gets free movement. The manager, tagged manager, receives the footprint
		// prefab made during splash.
		camara(0, 0).gameObject.AddComponent<camara_free_movement>();
		game_manager_bh _manager = nuevo("manager", null, 0, 0, 0, "manager").AddComponent<game_manager_bh>();
		_manager.graf_pisada = pisada;

		contador_estrellas_bh _contador = nuevo("contador_estrellas", null, 0, 0).AddComponent<contador_estrellas_bh>();
		_contador.sp_renderer = dibujo(_contador.gameObject, "estrellas_0", 1, 1);
		// Four sprites, estrellas_0 to estrellas_3, are made and the first is dropped, leaving
		// estrellas_1 to estrellas_3 as the numbers; estrellas_0 is the starting picture.
		_contador.numeros = dibujos("estrellas", 4).Skip(1).ToArray();
		_manager.cont_estrellas = _contador.gameObject;

		// Camera.main is found by tag, so this line needs an enabled MainCamera; the first line of
		// juego creates one.
		texto_mision_bh _mision = nuevo("texto_mision", Camera.main.transform, 0, 0).AddComponent<texto_mision_bh>();
		_mision.sp_renderer = dibujo(_mision.gameObject, "mision_llegar", 3, 1);
		_mision.mision_matar_enemigos = new Sprite("mision_matar_enemigos", 3, 1);
		_manager.texto_mision = _mision.gameObject;
	}

	// ---------------------------------------------------------- prefabs de obj_repository_bh

	static void prefabs(obj_repository_bh _repo){
		// Every public Sprite field gets a blank sprite named after it. Every Sprite[] field gets
		// 200 of them, name_0 to name_199, so indexes 0 to 199 each have a sprite.
		foreach (var _campo in typeof(obj_repository_bh).GetFields()){
			if(_campo.FieldType == typeof(Sprite)) _campo.SetValue(_repo, new Sprite(_campo.Name));
			if(_campo.FieldType == typeof(Sprite[])) _campo.SetValue(_repo, dibujos(_campo.Name, 200));
		}
		// Ninja and sniper share the player's clip shape: the golpea trigger runs 12 frames, then
		// finish_animacion_ataque is sent.
		_repo.anim_ninja = animacion("anim_ninja", ("golpea", 12, "finish_animacion_ataque"));
		_repo.anim_sniper = animacion("anim_sniper", ("golpea", 12, "finish_animacion_ataque"));

		// The footprint goes into the static field for juego, not into the repository.
		pisada = prefab("pisada");
		dibujo(pisada, "pisada", 0.5f, 0.5f);
		pisada.AddComponent<fade_out>();

		//efectos: se reciclan al terminar su clip
		foreach (var _campo in typeof(obj_repository_bh).GetFields().Where(c => c.Name.StartsWith("eff_"))){
			// Each eff_ field becomes a prefab whose default clip, having no trigger, runs 20
			// frames and then sends reciclar to the object's scripts.
			GameObject _eff = prefab(_campo.Name);
			dibujo(_eff, _campo.Name);
			_eff.AddComponent<Animator>().runtimeAnimatorController = animacion(_campo.Name, (null, 20, "reciclar"));
			_eff.AddComponent<fx_auto_reciclable>();
			_campo.SetValue(_repo, _eff);
		}
		foreach (string _agua in new[]{ "agua_anim", "agua_anim_clift" }){
			// Each name is looked up with GetField, so it must match a public field of
			// obj_repository_bh; otherwise GetField gives null and SetValue throws.
			GameObject _g = prefab(_agua);
			dibujo(_g, _agua);
			typeof(obj_repository_bh).GetField(_agua).SetValue(_repo, _g);
		}

		_repo.tile_juego = prefab("tile");
		// The tile's renderer starts with no sprite, which gives bounds of zero size.
		dibujo(_repo.tile_juego, "tile").sprite = null;
		_repo.tile_juego.AddComponent<tile_bh>();

		_repo.nodo_caminata_mapa = prefab("nodo", "nodo_caminata");
		// The walking node's renderer is disabled, so the node is not shown.
		dibujo(_repo.nodo_caminata_mapa, "nodo").enabled = false;
		_repo.nodo_caminata_mapa.AddComponent<nodo_caminata_bh>();

		_repo.player_mapa = prefab("player", "Player");
		dibujo(_repo.player_mapa, "personaje");
		_repo.player_mapa.AddComponent<Animator>().runtimeAnimatorController = animacion("anim_mono", ("golpea", 12, "finish_animacion_ataque"));
		_repo.player_mapa.AddComponent<AudioSource>();
		_repo.player_mapa.AddComponent<player_mapa_bh>();

		_repo.enemigo_mapa = prefab("enemigo", "enemigo");
		dibujo(_repo.enemigo_mapa, "enemigo");
		_repo.enemigo_mapa.AddComponent<Animator>().runtimeAnimatorController = animacion("anim_enemigo", ("golpe", 12, "finish_golpe"));
		enemigo_mapa_bh _enemigo = _repo.enemigo_mapa.AddComponent<enemigo_mapa_bh>();
		// The aim overlay is a child 0.8 above the enemy, hidden until its renderer is enabled.
		_enemigo.overlay_icon = nuevo("overlay", _repo.enemigo_mapa.transform, 0, 0.8f, -0.1f);
		_enemigo.overlay_icon_sp_render = dibujo(_enemigo.overlay_icon, "mira", 0.6f, 0.6f);
		_enemigo.overlay_icon_sp_render.enabled = false;

		_repo.cierra_mapa = prefab("cierra");
		dibujo(_repo.cierra_mapa, "cierra");
		_repo.cierra_mapa.AddComponent<cierra_mapa_bh>();

		_repo.casa_mapa = prefab("casa", "casas");
		dibujo(_repo.casa_mapa, "casa");
		// Six house sprites, casa_0 to casa_5.
		_repo.casa_mapa.AddComponent<casa_mapa_bh>().graf_casas = dibujos("casa", 6);

		_repo.palanca_mapa = prefab("palanca", "palanca");
		dibujo(_repo.palanca_mapa, "palanca");
		_repo.palanca_mapa.AddComponent<palanca>();

		_repo.puerta_mapa = prefab("puerta", "puerta");
		dibujo(_repo.puerta_mapa, "puerta");
		// Open and close each run 20 frames and both send check_depth; the side-view controller is
		// a second one kept on puerta_juego_bh.
		_repo.puerta_mapa.AddComponent<Animator>().runtimeAnimatorController = animacion("puerta", ("open", 20, "check_depth"), ("close", 20, "check_depth"));
		_repo.puerta_mapa.AddComponent<puerta_juego_bh>().puerta_side = animacion("puerta_side", ("open", 20, "check_depth"), ("close", 20, "check_depth"));

		_repo.obj_movil_mapa = prefab("obj_movil", "objeto_movil");
		dibujo(_repo.obj_movil_mapa, "obj_movil");
		_repo.obj_movil_mapa.AddComponent<objeto_movil_mapa_bh>();

		_repo.icono_mapa = prefab("icono");
		icono_mapa _icono = _repo.icono_mapa.AddComponent<icono_mapa>();
		dibujo(_repo.icono_mapa, "icono", 0.8f, 0.8f);
		// Every public field of icono_mapa receives a Sprite named icono_ plus the field name; a
		// field of any other type would make SetValue throw.
		foreach (var _campo in typeof(icono_mapa).GetFields()){
			_campo.SetValue(_icono, new Sprite("icono_" + _campo.Name));
		}

		_repo.loading_screen = prefab("loading_screen");
		dibujo(_repo.loading_screen, "loading", 17.8f, 10);

		_repo.help_screen = prefab("help_screen");
		dibujo(_repo.help_screen, "help", 17.8f, 10);
		// The collider covers the whole 17.8 by 10 picture, so a press anywhere on the screen
		// lands on it.
		caja(_repo.help_screen, 17.8f, 10);
		// One help picture per character, in the order mono, ninja, sniper.
		_repo.help_screen.AddComponent<help_screen_bh>()._diff = new[]{ new Sprite("help_mono"), new Sprite("help_ninja"), new Sprite("help_sniper") };

		_repo.hud_mapa = hud();

		_repo.cartel_win = prefab("cartel_win");
		dibujo(_repo.cartel_win, "cartel_win", 8, 5);
		caja(_repo.cartel_win, 8, 5);
		cartel_victoria_bh _win = _repo.cartel_win.AddComponent<cartel_victoria_bh>();
		_win.estrellas = new GameObject[3];
		for (int i = 0; i < 3; i++){
			// Three win stars 1.5 apart, at x -1.5, 0 and 1.5.
			_win.estrellas[i] = nuevo("estrella", _repo.cartel_win.transform, -1.5f + i * 1.5f, 0.5f, -0.1f);
			dibujo(_win.estrellas[i], "estrella_win", 1, 1);
		}

		_repo.cartel_lose = prefab("cartel_lose");
		dibujo(_repo.cartel_lose, "cartel_lose", 8, 5);
		// The lose card gets reset and exit buttons but, unlike the win card, no collider of its
		// own.
		boton<btn_reset_mapa>("btn_reset", _repo.cartel_lose.transform, -1.5f, -1);
		boton<btn_exit_mapa>("btn_exit", _repo.cartel_lose.transform, 1.5f, -1);

		_repo.options_main = panel("options_main");
		barras_volumen(_repo.options_main);
		boton<btn_back>("btn_back", _repo.options_main.transform, 0, -2.5f);

		_repo.options_mapa = panel("options_mapa");
		barras_volumen(_repo.options_mapa);
		boton<btn_reset_mapa>("btn_reset", _repo.options_mapa.transform, -1.5f, -2.5f);
		boton<btn_exit_mapa>("btn_exit", _repo.options_mapa.transform, 1.5f, -2.5f);

		_repo.creditos_main = panel("creditos_main");
		boton<btn_cred>("btn_cred", _repo.creditos_main.transform, 0, -1);
		boton<btn_back>("btn_back", _repo.creditos_main.transform, 0, -2.5f);
	}

	static GameObject panel(string _nombre){
		GameObject _panel = prefab(_nombre);
		// A panel is a 10 by 7 picture with a collider of the same size.
		dibujo(_panel, _nombre, 10, 7);
		caja(_panel, 10, 7);
		return _panel;
	}

	// barras de musica y fx: el collider cubre la barra, que empieza en el borde izquierdo
	static void barras_volumen(GameObject _panel){
		GameObject _musica = nuevo("musica", _panel.transform, -2, 1, -0.1f);
		_musica.AddComponent<change_music_volume>();
		GameObject _fx = nuevo("fx", _panel.transform, -2, -0.5f, -0.1f);
		_fx.AddComponent<change_fx_heredado>();
		foreach (GameObject _barra in new[]{ _musica, _fx }){
			// An offset of 2 makes the 4-wide box span local x 0 to 4 from the bar object. With
			// that object at x -2 on the panel, the box covers panel x -2 to 2.
			caja(_barra, 4, 0.6f).offset = new Vector2(2, 0);
			dibujo(nuevo("bar", _barra.transform, 0, 0, -0.1f), "bar", 4, 0.5f);
		}
	}

	// el hud: fondo con collider solo en la barra de botones, abajo de la camara
	static GameObject hud(){
		GameObject _hud = prefab("hud", "GUI");
		hud_juego_mapa _bh = _hud.AddComponent<hud_juego_mapa>();
		_bh.sp_renderer = dibujo(_hud, "hud_fondo", 17.8f, 1.6f);
		// The box is offset down 4.2, the same y given to every button in the row below.
		caja(_hud, 17.8f, 1.6f).offset = new Vector2(0, -4.2f);
		// Three background sprites and ten ammo digits, balas_0 to balas_9.
		_bh.fondos = dibujos("hud_fondo", 3);
		_bh.numeros = dibujos("balas", 10);

		GameObject[] _botones = new GameObject[3];
		for (int i = 0; i < 3; i++){
			// Character buttons at x -7.5, -6 and -4.5. Each gets the three character pictures and
			// a small selected marker 0.7 above it.
			btn_player_hud_mapa _btn = boton<btn_player_hud_mapa>("btn_player" + (i + 1), _hud.transform, -7.5f + i * 1.5f, -4.2f);
			_btn.sp_graf = new[]{ new Sprite("hud_mono"), new Sprite("hud_ninja"), new Sprite("hud_sniper") };
			_btn.icono_selected = dibujo(nuevo("selected", _btn.transform, 0, 0.7f, -0.1f), "selected", 0.4f, 0.4f);
			_botones[i] = _btn.gameObject;
		}
		_bh.btn_player1 = _botones[0];
		_bh.btn_player2 = _botones[1];
		_bh.btn_player3 = _botones[2];

		icono_help_mapa _help = boton<icono_help_mapa>("icono_help", _hud.transform, -2.5f, -4.2f);
		for (int i = 0; i < 3; i++){
			// sp_renderer is filled by index, so icono_help_mapa must provide at least three
			// slots; the dots sit 0.3 apart at x -0.3, 0 and 0.3.
			_help.sp_renderer[i] = dibujo(nuevo("help_" + i, _help.transform, -0.3f + i * 0.3f, 0, -0.1f), "help", 0.3f, 0.3f);
		}
		_bh.icono_help = _help.gameObject;
		_help.sp_1 = dibujos("help_mono", 3);
		_help.sp_2 = dibujos("help_ninja", 3);
		_help.sp_3 = dibujos("help_sniper", 3);

		_bh.contador_balas = nuevo("contador_balas", _hud.transform, -1, -4.2f, -0.1f);
		_bh.sp_renderer_balas = dibujo(_bh.contador_balas, "balas_0", 0.8f, 0.8f);
		// The ammo counter starts with its renderer disabled.
		_bh.sp_renderer_balas.enabled = false;

		// The camera toggle and the in-game options button close the row at x 6 and 7.5.
		btn_camara_free _cam = boton<btn_camara_free>("btn_camara", _hud.transform, 6, -4.2f);
		_cam.cam_off = new Sprite("cam_off");
		_cam.cam_on = new Sprite("cam_on");
		boton<btn_options_ingame>("btn_options", _hud.transform, 7.5f, -4.2f);
		return _hud;
	}
}
