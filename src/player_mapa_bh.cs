using UnityEngine;
using System.Collections.Generic;

public class player_mapa_bh : MonoBehaviour {

    //indices de get_atributos_armas
    public enum att_types { melee, ranged }

    private SpriteRenderer sp_renderer;//sprite y orden de dibujo
    private int tipo; //tipo de unidad

    //valores fijos variables
    private Animator body; //cuerpo con animaciones
    private int teleport_rango_dummy = 2; //rango a 2 celdas para teleports de dummys
    private int teleport_rango_orb = 3; //rango a 3 celdas para teleports de orbs
    private int rango_daga = 1; //rango en celdas a 1 para assesinar a 1 celda de distancia
    /// <summary>
    /// Per-frame step of the walk, one twentieth of alto_tile, so a vertical move of one tile takes
    /// 20 Update calls.
    /// </summary>
    private float speed_movement = root.alto_tile / 20;//velocidad de la animación
    private float rango_minimo = 0.001f;//margen para entender si llego o no a la posición de la casilla
    private int dmg = 1; //cuanto daño hace cada impacto
    private int hp = 1; //cuanto aguanta la unidad antes de morir

    private string last_direccion = "nada"; //mirada actual de la unidad
    private string queue_action = "nada"; //si se encola un comando de acción a realizar luego de la animación
    private game_manager_bh game_manager; //manager de todo el mapa, contiene información y acceso a todo el mapa mediante código
    private hud_juego_mapa hud_mapa; //hud del mapa, para senealar la unidad activa
 
    private GameObject tile_actual;//celda capturada por collider, en la que se encuentra la unidad
    private GameObject tile_siguiente; //celda a la que va la unidad, la siguiente de la lista de caminata
    private GameObject tile_destino; // celda final
    private GameObject btn_hud; //boton del hud que representa a la unidad

    private List<GameObject> camino = new List<GameObject>(); //lista de tiles, lista de pasos de la unidad
    private GameObject objetivo_enemigo; //objetivo a matar, enemigo capturado por collider

    //posibilidades de acciones según la casta de la unidad
    private bool puede_caminar_agua; 
    private bool puede_caminar_rendija;
    private bool puede_caminar_pared;
    private bool puede_caminar_escucha;
    private bool puede_caminar_vision;
    private bool puede_caminar_enemigo;
    private bool puede_caminar_player;
    private bool puede_empujar;
    private bool puede_romper;
    private bool puede_matar_daga;
    private bool puede_disparar;
    private bool puede_teleport;
    private bool puede_prender_mecha;

    private bool inmunidad_balas; //inmunidades especiales
    private bool inmunidad_cierra;

    private bool esta_patinando; //flag para saber si se esta patinando
    private bool esta_animando_golpe; //estado animacion de golpe
    private bool test_camino; //lo activa un personaje de tutorial que le dice donde ir

    private int[] _it_fx_sound = new int[] { 0,0,0,0,0}; // son todos los iteradores de los fx. Son los índices de los array de clips
    /// <summary>
    /// Counted down once per Update, so 180 means 180 frames between walk sounds, not seconds.
    /// </summary>
    private int delay_fx_walk = 0; //nro del delay de los fx de caminata
    private int delay_fx_walk_max = 180; //tiempo máximo del delay del sonido de caminata
    /// <summary>
    /// Starts at 60, so the select_me made during init is silent. The select voice is available 60
    /// frames later.
    /// </summary>
    private int delay_fx_select = 60; //nro del delay de los fx de seleccion
    private int delay_fx_select_max = 180; //tiempo máximo del delay del sonido de seleccion

    private GameObject queue_obj; //objeto si se encola una accion, para realizarla cuando termine la de ataque
    private int cant_disparos = 0; //cantidad de balas adquiridas en el packo
    
    //audios
    private AudioClip[] fx_accion;
    private AudioClip[] fx_select;
    private AudioClip[] fx_die;
    private AudioClip[] fx_walk;
    private AudioClip[] fx_att;
    private AudioSource audio_sc;

    //referencias
    private camara_free_movement camara;

    static Dictionary<string, int> tipos_casilla;

    static Dictionary<string, int> tipos_casilla_copia;

	// Use this for initialization
    public void init (int _tipo) {
        audio_sc = GetComponent<AudioSource>();    
        body = GetComponent<Animator>();
        sp_renderer = gameObject.GetComponent<SpriteRenderer>();
        sp_renderer.sortingOrder = root.calculate_depth_value(transform.position, 0);
        sp_renderer.sortingLayerName = "objetos";

        tipo = _tipo;
        
        // The scene must hold an object tagged "manager" with game_manager_bh, or this throws.
        game_manager = GameObject.FindGameObjectWithTag("manager").GetComponent<game_manager_bh>();
        game_manager.add_player(tipo);

        change_body(_tipo);
        check_tipo();

        camara = Camera.main.GetComponent<camara_free_movement>();

        // Needs game_manager. The tile is found and blocked before select_me, which reads
        // tile_actual.
        tile_actual = get_nodo(transform.position.x, transform.position.y);
        block_lugar_player(tile_actual);

        // camara must be assigned before this line.
        if(tipo == root.follow_player || camara.get_follow() == false){
            camara.goto_position(gameObject);
            select_me();
        }
	}

    public void set_hud(GameObject _hud)
    {
        hud_mapa = _hud.GetComponent<hud_juego_mapa>();
    }

    /// <summary>
    /// Types other than 1, 2 and 3 keep every ability false and leave the clip arrays null.
    /// </summary>
    private void check_tipo() //dependiendo del tipo de player, seteamos los valores respectivos
    {
        if (tipo == 1)
        {
            puede_caminar_rendija = true;
            puede_empujar = true;
            puede_romper = true;

            fx_select = music_repository.music_box.mono_select;
            fx_att = music_repository.music_box.mono_att;
            fx_accion = music_repository.music_box.mono_action;
            fx_die = music_repository.music_box.mono_die;
            fx_walk = music_repository.music_box.mono_walk;

        }
        if (tipo == 2)
        {
            puede_caminar_escucha = true;
            puede_matar_daga = true;
            puede_teleport = true;

            fx_select = music_repository.music_box.ninja_select;
            fx_att = music_repository.music_box.ninja_att;
            fx_accion = music_repository.music_box.ninja_action;
            fx_die = music_repository.music_box.ninja_die;
            fx_walk = music_repository.music_box.ninja_walk;
        }
        if (tipo == 3)
        {
            puede_disparar = true;
            puede_prender_mecha = true;

            fx_select = music_repository.music_box.sniper_select;
            fx_att = music_repository.music_box.sniper_att;
            fx_accion = music_repository.music_box.sniper_action;
            fx_die = music_repository.music_box.sniper_die;
            fx_walk = music_repository.music_box.sniper_walk;
        }
    }

    public void recive_dmg(int _dmg, string _tipo)
    {
        recive_dmg(_dmg);
    }

    public void recive_dmg(int _dmg)
    {
        // The hp > 0 guard lets morir run once even if more hits arrive. With hp and dmg both 1, a
        // single hit kills.
        if (hp > 0)
        {
            hp = hp - _dmg;
            if (hp <= 0)
            {
                morir();
            }
        }
    }

    public void morir()
    {
        // Random.Range with ints excludes the upper bound, so every clip can be picked. An empty
        // fx_die fails here.
        crea_voice(fx_die[Random.Range(0, fx_die.Length)]);
        // Any player unit dying loses the game.
        game_manager.set_juego_perdido(true);
        body.SetTrigger("muere");
        camino.Clear();
        tile_destino = null;
        body.SetBool("camina", false);
    }

    /// <summary>
    /// Callers read this by index, so the order agua, rendija, pared, escucha, vision, enemigo,
    /// player must not change.
    /// </summary>
    public bool[] get_atributos_caminata() //retorna un array con bool de si puede caminar en acada casilla
    {
        return new bool[7] { puede_caminar_agua, puede_caminar_rendija, puede_caminar_pared, puede_caminar_escucha, puede_caminar_vision, puede_caminar_enemigo, puede_caminar_player };
    }

    /// <summary>
    /// Order follows att_types: melee is the dagger flag, ranged the gun flag.
    /// </summary>
    public bool[] get_atributos_armas() //retorna un array con bool sobre si puede matar o no con el arma que tiene
    {
        return new bool[2] {  puede_matar_daga, puede_disparar};
    }

    public int get_cant_disparos() //retorna la cantidad de balas adquiridas en el mapa
    {
        return cant_disparos;
    }

    private GameObject get_nodo(float _x, float _y)
    {
        int[] _pos_nodo = root.position_to_grid(_x, _y);
        GameObject _nodo = game_manager.get_nodo_caminata(_pos_nodo[0], _pos_nodo[1]);
        return _nodo;
    }

    private void check_overlay_enemigos() //chequea si la unidad puede matar enemigos a distancia y carga el overlay
    {
        if (puede_disparar == true && cant_disparos > 0)
        {
            game_manager.change_icono_overlay_enemigo(true);
        }
        else
        {
            game_manager.change_icono_overlay_enemigo(false);
        }
    }

    public void select_me() //esta unidad pasa a ser la unidad seleccionada
    {
        // Drops a target left from an earlier selection.
        set_objetivo_enemigo(null); //los enemigos que tenga seleccionados los limpia
        game_manager.select_player(gameObject); //selecciona esta unidad
        camara.follow(gameObject); //la camara la sigue

        game_manager.check_casa_con_player_dentro(tile_actual); //evalua si existe alguna casita con esta unidad dentro
        game_manager.change_vision_visibility(); //cambia el estado de visibilidad del mapa de vision

        check_overlay_enemigos(); //chequea si el personaje tiene dagas

        check_objs_interactuables(); //chequea botoneras para activar botones dependiendo de la hablidiad

        //sonido
        if (delay_fx_select <= 0)
        {
            // Limited to once every 180 frames by delay_fx_select.
            crear_fx_secuencial(1, fx_select);
            delay_fx_select = delay_fx_select_max;
        }
    }

    private void crea_voice(AudioClip _clip)
    {
        if (music_manager.get_fx_mute() == false)
        {
            audio_sc.volume = music_manager.get_fx_volume();
            audio_sc.clip = _clip;
            audio_sc.Play();
        }
    }

    private void crear_fx_secuencial(int _it, AudioClip[] _clip)
    {
        // Each slot keeps its own position in its clip list and wraps to 0 after the last clip.
        // Slots are 0 action, 1 select, 2 walk and 3 attack. An empty clip array fails on this
        // index.
        crea_voice(_clip[_it_fx_sound[_it]]);
        _it_fx_sound[_it]++;
        if (_it_fx_sound[_it] > _clip.Length - 1)
        {
            _it_fx_sound[_it] = 0;
        }
    }

    public void set_boton_hud(GameObject _btn) //guarda la referencia al boton del hud de la unidad
    {
        btn_hud = _btn;
    }

    public void select_from_click() //seleccionar esta unidad
    {
        if (btn_hud != null)
        {
            //le indica a la unidad que seleccione este personaje
            btn_hud.GetComponent<btn_player_hud_mapa>().select_player();
        }
    }

    public void busca_camino(Vector3 _pos_nodo_fin) //busca el camino hasta la seleccion del player
    {
        GameObject _nodo_fin = get_nodo(_pos_nodo_fin.x, _pos_nodo_fin.y); //nodo al que le debo buscar camino
        // A point outside the grid gives no node and the click is ignored.
        if (_nodo_fin != null)
        {
            // Plans from the tile being walked to, because set_camino lets the current step finish
            // before taking the new path.
            if (tile_destino != null)
            {
                game_manager.busca_camino(tile_destino, _nodo_fin, gameObject, "player");//busca el camino
            }
            else
            {
                game_manager.busca_camino(tile_actual, _nodo_fin, gameObject, "player");//busca el camino
            }
            //crea fx de referencia
            game_manager.crear_fx_reciclable(_nodo_fin.transform.position , obj_repository_bh.instance.eff_flecha_camina);
        }
    }

    /// <summary>
    /// Types 2 and 3 swap the controller. Any other type keeps the controller already set on the
    /// Animator.
    /// </summary>
    private void change_body(int _tipo) //cambia el body de la unidad, dependiendo de su tipo / temática
    {
        switch (_tipo)
        {
            case 2:
                body.runtimeAnimatorController = obj_repository_bh.instance.anim_ninja;
                break;
            case 3:
                body.runtimeAnimatorController = obj_repository_bh.instance.anim_sniper;
                break;

        }
    }

    public int get_tipo() //obtiene el tipo de la unidad
    {
        return tipo;
    }

    public GameObject get_tile_destino() //obtiene la celda de destino final de camino
    {
        return tile_destino;
    }

    /// <summary>
    /// der and izq share dir 1 and differ only by the mirrored x scale. The trigger fires only on a
    /// change of facing, so walking straight does not restart the animation. An unknown value is
    /// still stored as last_direccion.
    /// </summary>
    private void change_body_direction(string _tipo) //cambia la animación según la mirada de la unidad
    {
        if (last_direccion != _tipo) //si o si chequear contra el valor que estaba antes
        {
            switch (_tipo)
            {
                case "down":
                    body.SetInteger("dir", 4);
                    body.SetTrigger("cambia_pos");
                    gameObject.transform.localScale = new Vector3(1, 1, 1); // voltea la animación en el eje x
                    break;
                case "der":
                    body.SetInteger("dir", 1);
                    body.SetTrigger("cambia_pos");
                    gameObject.transform.localScale = new Vector3(1, 1, 1); // voltea la animación en el eje x
                    break;
                case "izq":
                    body.SetInteger("dir", 1);
                    body.SetTrigger("cambia_pos");
                    gameObject.transform.localScale = new Vector3(-1, 1, 1); // voltea la animación en el eje x
                    break;
                case "up":
                    body.SetInteger("dir", 3);
                    body.SetTrigger("cambia_pos");
                    gameObject.transform.localScale = new Vector3(1, 1, 1); // voltea la animación en el eje x
                    break;
            }
            last_direccion = _tipo; //guarda la nueva mirada
        };
    }

    /// <summary>
    /// Clearing esta_animando_golpe lets set_camino accept paths again. The queued object action
    /// runs whether or not there is an enemy target.
    /// </summary>
    private void finish_animacion_ataque()
    {
        esta_animando_golpe = false; //fin de animación de golpe
        if (queue_obj != null)
        {
            queue_obj.GetComponent<objeto_movil_mapa_bh>().accion_delay(queue_action); //si debia realizarze una acción tras el ataque, se efectua
        }
        if (objetivo_enemigo != null)
        {
            // By check_tipo, no unit has both the dagger and the gun.
            if (puede_matar_daga)
            {//lo mata
                objetivo_enemigo.GetComponent<enemigo_mapa_bh>().recive_dmg(dmg, "daga");
                objetivo_enemigo = null;
            }

            if (puede_disparar)
            {
                // Ammo is spent before the hit. The overlay is refreshed only when ammo reaches
                // zero.
                cant_disparos--;
                if (cant_disparos <= 0)
                {
                    check_overlay_enemigos(); //renueva overlay por si se quedo sin municiones
                }
                // se actualiza contador del hud
                game_manager.actualiza_contador_balas();

                objetivo_enemigo.GetComponent<enemigo_mapa_bh>().recive_dmg(dmg, "disparo");
                objetivo_enemigo = null;

                //crea fx de disparo
                music_manager.play_sound(music_repository.music_box.fx_disparo);
            }
        }
    }

    private void set_orderDibujo() //chequea si la unidad esta por delante de un elemento del mapa
    {
        sp_renderer.sortingOrder = root.calculate_depth_value(transform.position, 0);
    }

    private void render_movement()
    {
        if (tile_destino != null)
        {
            if (esta_patinando == false)
            {
                body.SetBool("camina", true);
            }

            float _xd = tile_destino.transform.position.x;
            float _yd = tile_destino.transform.position.y;
            float _xa = transform.position.x;
            float _ya = transform.position.y;
          

            _xa = get_paso_movimiento(_xa, _xd);
            _ya = get_paso_movimiento(_ya, _yd);
          
            check_direccion_mirada(_xa, _ya); //cambio la direction mirada

            change_position(new Vector3(_xa, _ya, 0)); //cambio posición en el mundo
           
            // Arrival needs the position to equal the tile position, which Unity's Vector3 ==
            // checks with only a very small tolerance. The snap in get_paso_movimiento is what
            // makes them meet. change_position always writes z = 0, so a tile whose z is not 0 is
            // never reached.
            if (tile_destino.transform.position == transform.position)
            {
                
                // The new tile is blocked before the old one is released. The two checks below
                // rely on tile_actual still being the tile just left: the rendija check restores
                // that tile's overlay, and the hielo check compares it with tile_destino.
                // tile_actual is updated only after them.
                block_lugar_player(tile_destino);
                unblock_lugar_player(tile_actual);
                
                check_rendijas_abandonadas();

                check_continuacion_hielo();

                tile_actual = get_nodo(transform.position.x, transform.position.y);

                // Runs after tile_actual is updated, so the star on the tile just entered is the
                // one collected.
                check_estrellas();
                game_manager.check_atake_player(gameObject);  //check atake del player                  
                // Cleared before get_siguiente_tile so that an empty path leaves the unit with no
                // destination and it stops.
                tile_destino = null;
                get_siguiente_tile();
            }
        }
    }

    private void get_siguiente_tile()
    {
        if (esta_patinando == false)
        {
            if (camino.Count > 0) //si el camino tiene tiles
            {
                tile_destino = camino[0]; //toma el primero
                camino.RemoveAt(0); //lo saca
                check_estado_anim_tile_destino(); //chequea si es una rendija o no
                game_manager.check_casa_con_player_dentro(tile_destino); //chequea si tiene que activar o desactivar vision
            }
            else
            { //si se termina el camino
                game_manager.remove_movimiento(gameObject); //pierde la ficha de movimiento
                body.SetBool("camina", false); // se queda quieto
                game_manager.check_victoria();
                check_objs_interactuables(); //chequea botoneras interactuables
            }
        }
        else //hielo
        {
            // While sliding, the remaining path is dropped and the unit moves one tile at a time
            // in last_direccion. The movement token is kept while the next tile is walkable and
            // removed when the slide stops.
            tile_destino = null;
            camino.Clear();

            Vector3 _pos_prox;

            switch (last_direccion)
            {
                case "izq":
                    _pos_prox = new Vector3(-1 * root.ancho_tile, 0, 0) + transform.position;
                    break;
                case "der":
                    _pos_prox = new Vector3(1 * root.ancho_tile, 0, 0) + transform.position;
                    break;
                case "up":
                    _pos_prox = new Vector3(0, 1 * root.alto_tile, 0) + transform.position;
                    break;
                case "down":
                    _pos_prox = new Vector3( 0, -1* root.alto_tile, 0) + transform.position;
                    break;
                // With no known facing the probe falls on the unit's own position.
                default:
                    _pos_prox = transform.position;
                    break;

            }

            tile_siguiente = get_nodo(_pos_prox.x, _pos_prox.y);
            if (get_nodo_caminable(tile_siguiente) == true)
            {
                game_manager.add_movimiento(gameObject);
                tile_destino = tile_siguiente;
            }
            else
            {
                game_manager.remove_movimiento(gameObject); //pierde la ficha de movimiento
                esta_patinando = false;
                game_manager.check_victoria();
                check_objs_interactuables();
            }
        }
    }

    private bool get_nodo_caminable(GameObject _nodo) //chequea si se puede caminar en el nodo
    {
        bool _walk = game_manager.get_nodo_es_caminable(gameObject, _nodo, "player");
      
        return _walk;

    }

    private void check_estado_anim_tile_destino()
    {
        nodo_caminata_bh _tile = tile_destino.GetComponent<nodo_caminata_bh>();

        // Entering a rendija crouches the unit and fades its overlay to half.
        // check_rendijas_abandonadas restores it on leaving.
        if (_tile.get_rendija() == true)
        {
            body.SetBool("agachado", true);
            root.change_alpha(.5F, _tile.get_rendija_objetivo().GetComponent<SpriteRenderer>());
        }
        else
        {
            body.SetBool("agachado", false); 
        }
    }

    private void check_rendijas_abandonadas()
    {
        nodo_caminata_bh _tile = tile_actual.GetComponent<nodo_caminata_bh>();
        if (_tile.get_rendija() == true)
        {
            root.change_alpha(1, _tile.get_rendija_objetivo().GetComponent<SpriteRenderer>());
        }
    }

    private void check_estrellas()
    {
        nodo_caminata_bh _tile = tile_actual.GetComponent<nodo_caminata_bh>();
        GameObject _estrella = _tile.get_estrella_objetivo();
        if (_estrella != null)
        {
            root.change_alpha(0, _estrella.GetComponent<SpriteRenderer>());
            // Cleared so the star counts only once.
            _tile.set_estrella_objetivo(null);
            game_manager.crear_fx_reciclable(transform.position , obj_repository_bh.instance.eff_estrella);
            game_manager.add_star();
        }
    }

    private void change_position(Vector3 _newpos)
    {
        transform.position = _newpos;
    }

    public void set_test_camino(bool _estado) //activa un estado al que le indica a la unidad donde ir, pero no se mueve
    {
        test_camino = _estado;
    }

    public bool get_test_camino() //obtiene el estado de si la unidad busca a donde ir o espera que otro le diga
    {
        return test_camino;
    }

    /// <summary>
    /// Paths are ignored while esta_animando_golpe is set; finish_animacion_ataque clears it. The
    /// list is stored by reference, so get_camino returns the very list the caller passed.
    /// </summary>
    public void set_camino(List<GameObject> _camino) //recive la lista de tiles con el camino
    {
        if (esta_animando_golpe == false) //siempre y cuando no este realizando un ataque
        {
            camino = _camino;
            if (get_test_camino() == false)
            {
                genera_pisadas(); //genera huellas
                // Interaction buttons disappear as soon as a new path is taken.
                rompe_botones(); //chequea botones para romper

                game_manager.add_movimiento(gameObject); //reiniciar movimientos con la asignacion del comando
                // A step already under way is finished first, and the new path starts once
                // tile_destino is reached.
                if (tile_destino == null)
                {
                    get_siguiente_tile(); //convierte el siguiente tile del camino en tile_destino
                }
                //sonido
                if (delay_fx_walk == 0)
                {
                    // Plays only when the counter has reached 0, so at most once every 180 frames
                    // of new paths.
                    crear_fx_secuencial(2, fx_walk);
                    delay_fx_walk = delay_fx_walk_max;
                }
            }
        }       
    }

    private void genera_pisadas()
    {
        // Each footprint is rotated from the previous tile, starting at tile_actual.
        GameObject _ultimo_tile = tile_actual;
        if (camino.Count > 0)
        {
            foreach (GameObject _go in camino)
            {
                game_manager.genera_pisada(_go, Quaternion.Euler(0, 0, root.calc_angle_between_2_points(_ultimo_tile.transform.position, _go.transform.position)));
                _ultimo_tile = _go;
            }
        }
    }

    public List<GameObject> get_camino() //getter del acmino actual
    {
        return camino;
    }

    private void check_direccion_mirada(float _xx, float _yy) //chequea la corrección de las animaciones a la dirección que corresponde
    {
        float _tolerancia = .01F;
        string _new_dir = last_direccion;

        if (Mathf.Abs(transform.position.y - _yy) > _tolerancia)
        {
            if (_yy > transform.position.y)
            {
                _new_dir = "up";
            }
            if (_yy < transform.position.y)
            {
                _new_dir = "down";
            }
        }

        // The horizontal test runs last, so a diagonal move faces left or right. A move under 0.01
        // on an axis keeps the current facing.
        if (Mathf.Abs(transform.position.x - _xx) > _tolerancia)
        {
            if (_xx > transform.position.x)
            {
                _new_dir = "der";
            }
            if (_xx < transform.position.x)
            {
                _new_dir = "izq";
            }
        }

        change_body_direction(_new_dir);
    }

    private float get_paso_movimiento(float _pos_actual, float _pos_destino)
    {
        // Each axis moves a fixed speed_movement per frame and snaps only within rango_minimo.
        // With alto_tile 1 the step is 0.05, so one tile takes 20 frames. Arrival depends on the
        // summed steps ending within 0.001 of the target.
        if (_pos_actual != _pos_destino)
        {
            if (Mathf.Abs(_pos_actual - _pos_destino) < rango_minimo)
            {
                _pos_actual = _pos_destino;
            }
            else if (_pos_actual > _pos_destino)
            {
                _pos_actual = _pos_actual - speed_movement;
            }
            else if (_pos_actual < _pos_destino)
            {
                _pos_actual = _pos_actual + speed_movement;
            }
        }
        return _pos_actual;
    }

    //bloqueos de tile
    private void block_lugar_player(GameObject _tile)//ocupa terreno
    {
        _tile.GetComponent<nodo_caminata_bh>().set_player(true);
    }

    private void unblock_lugar_player(GameObject _tile)
    { //libera terreno
        _tile.GetComponent<nodo_caminata_bh>().set_player(false);
    }

    private bool check_nodo_busca_player(GameObject _tile) //si el tile tiene un player devuelve verdadero
    {
        return _tile.GetComponent<nodo_caminata_bh>().get_player();
    }

    /// <summary>
    /// All buttons are removed first, so each call rebuilds them from the current position.
    /// </summary>
    public void check_objs_interactuables()
    {
        rompe_botones();
        check_obj_moviles();
        check_assesinatos();
        check_cofres();
        check_palancas();
    }

    private void check_palancas()
    {
        // palancas
        GameObject[] _palancas = GameObject.FindGameObjectsWithTag("palanca");
        foreach (GameObject _pal in _palancas)
        {
            if (check_objeto_cercano(_pal, 1))
            {
                _pal.GetComponent<palanca>().crear_boton("palanca");
            }
        }
    }

    private void check_cofres()
    {
        // cofres
        if(puede_disparar == true){
            // Only the shooter collects crates, and only from neighbours of its current node.
            List<GameObject> _nodos = game_manager.busca_vecinos(get_nodo(transform.position.x, transform.position.y));

            foreach (GameObject _tile in _nodos)
            {
                if (_tile.GetComponent<nodo_caminata_bh>().get_cofre() == true)
                {
                    cant_disparos++;
                    // The overlay changes only when ammo goes from 0 to 1. Each crate is flagged
                    // empty so it is collected once.
                    if (cant_disparos == 1)
                    {
                        check_overlay_enemigos();
                    }

                    _tile.GetComponent<nodo_caminata_bh>().set_cofre(false);
                    _tile.GetComponent<nodo_caminata_bh>().get_tile_grafico().GetComponent<SpriteRenderer>().sprite = obj_repository_bh.instance.caja_vacia;
                  
                    //instanciar partículas_
                    game_manager.crear_fx_reciclable(_tile.transform.position + new Vector3(0,1.1F , 0) , obj_repository_bh.instance.eff_bala , _tile);

                    game_manager.actualiza_contador_balas();

                    music_manager.play_sound(music_repository.music_box.fx_crate);
                }
            }
        }
    }

    private void check_assesinatos()
    {
        if (objetivo_enemigo != null)
        {
            if (puede_matar_daga == true || puede_disparar == true)
            {
                if (puede_matar_daga == true)
                {
                    // The dagger needs the target in an orthogonally adjacent cell; otherwise the
                    // target is dropped. Shooting has no range test here.
                    if (check_objeto_cercano(objetivo_enemigo, 1) == false)
                    {
                        set_objetivo_enemigo(null);
                        return;
                    }
                    music_manager.play_sound(music_repository.music_box.fx_dagger);
                    crear_fx_secuencial(3, fx_att);
                }

                //let's shoot them!!!
                check_direccion_mirada(objetivo_enemigo.transform.position.x, objetivo_enemigo.transform.position.y);
               
                // Damage is applied later, in finish_animacion_ataque.
                body.SetTrigger("golpea");
            }
        }
    }

    public void ejecura_disparo()
    {
        check_assesinatos();
    }

    private void check_obj_moviles()
    {
        GameObject[] _objs = GameObject.FindGameObjectsWithTag("objeto_movil");
        
        foreach (GameObject _obj in _objs)
        {
            if (puede_empujar == true)
            {
                check_caja_empujable(_obj);
            }
            if (puede_romper == true)
            {
                check_caja_rompible(_obj);
            }
            if (puede_teleport == true)
            {
                check_dummys_teleport(_obj);
                check_orb_teleport(_obj);
            }
            if (puede_prender_mecha == true)
            {
                check_obj_puede_prender_fuego(_obj);
            }
        }
    }

    private void check_obj_puede_prender_fuego(GameObject _obj)
    {
        if (check_objeto_cercano(_obj, 1) == true)
        {
            if (_obj.GetComponent<objeto_movil_mapa_bh>().get_mecha() == true)
            {
                _obj.GetComponent<objeto_movil_mapa_bh>().crear_boton("mecha");
            }
        }
    }

    public void rompe_botones() //pide romper todos los botones de interacción
    {
        // destruir botones de interacción de objetos
        GameObject[] _objs = GameObject.FindGameObjectsWithTag("objeto_movil");

        foreach (GameObject _obj in _objs)
        {
            _obj.GetComponent<objeto_movil_mapa_bh>().romper_boton();
        }

        GameObject[] _botoneras = GameObject.FindGameObjectsWithTag("palanca");

        foreach (GameObject _boton in _botoneras)
        {
            _boton.GetComponent<palanca>().romper_boton();
        }
    }

    private void check_caja_empujable(GameObject _obj)
    {
        if (check_objeto_cercano(_obj, 1))
        {
            if (_obj.GetComponent<objeto_movil_mapa_bh>().check_direccion_empuje(gameObject) == true)
            {
                _obj.GetComponent<objeto_movil_mapa_bh>().crear_boton("empuja");
            }
        }
    }

    private void check_dummys_teleport(GameObject _obj)
    {
        // check_objeto_cercano matches an exact distance, so range 1 is tested as well, letting
        // dummies at 1 or 2 cells both qualify.
        if (check_objeto_cercano(_obj, teleport_rango_dummy) || check_objeto_cercano(_obj, 1))
        {
            if (_obj.GetComponent<objeto_movil_mapa_bh>().get_teleport_dummy() == true)
            {
                _obj.GetComponent<objeto_movil_mapa_bh>().crear_boton("teleport_swich");
            }
        }
    }

    private void check_orb_teleport(GameObject _obj)
    {
        // Orbs qualify at exactly 2 or 3 cells. An orb in an adjacent cell does not.
        if (check_objeto_cercano(_obj, teleport_rango_dummy) || check_objeto_cercano(_obj, teleport_rango_orb))
        {
            if (_obj.GetComponent<objeto_movil_mapa_bh>().get_teleport_orb() == true && _obj.GetComponent<objeto_movil_mapa_bh>().get_teleport_orb_node(gameObject))
            {
                _obj.GetComponent<objeto_movil_mapa_bh>().crear_boton("teleport");
            }
        }
    }

    private void check_caja_rompible(GameObject _obj)
    {
        if (check_objeto_cercano(_obj, 1))
        {
            if (_obj.GetComponent<objeto_movil_mapa_bh>().get_rompible() == true)
            {
                _obj.GetComponent<objeto_movil_mapa_bh>().crear_boton("romper");
            }
        }
    }

    /// <summary>
    /// The own position is saved before teleport moves the unit, so the object lands on the old
    /// cell. Interactables are checked again because teleport checked them while the object was
    /// still in its old place.
    /// </summary>
    public void teleport_swich(GameObject _obj) //ejecuta teletranspotación
    {
        Vector3 _cpy_pos = transform.position;
        teleport(_obj.transform.position);
        _obj.GetComponent<objeto_movil_mapa_bh>().teleport(_cpy_pos);

        tile_actual = get_nodo(transform.position.x, transform.position.y);
        check_objs_interactuables();
    }

    public void teleport(Vector3 _posi) //recibe posición a la que teletransportarse
    {
        game_manager.crear_fx_reciclable(transform.position, obj_repository_bh.instance.eff_warp);
        // Releases the old cell before moving and blocks the new one after, so only the current
        // cell is marked.
        unblock_lugar_player(tile_actual);
        transform.position = _posi;
        tile_actual = get_nodo(transform.position.x, transform.position.y);
        block_lugar_player(tile_actual);

        game_manager.crear_fx_reciclable(transform.position, obj_repository_bh.instance.eff_warp);
        game_manager.check_victoria();
        check_objs_interactuables();

        music_manager.play_sound(music_repository.music_box.fx_warp);
    }

    public void set_objetivo_enemigo(GameObject _obj) //guarda referencia al objeto enemigo con el que colisiona
    {
        objetivo_enemigo = _obj;
    }
    
    /// <summary>
    /// Only orthogonal cells exactly _cant_tiles away count, each coordinate within 0.1 world
    /// units. Nearer cells and the unit's own cell do not count. With alto_tile 1 and range 2, an
    /// object two tiles above matches but one tile above does not.
    /// </summary>
    private bool check_objeto_cercano(GameObject _obj, int _cant_tiles) //retorna si el objeto esta cerca del player
    {
        bool _check = false;
        if (root.check_position2D_with_range(_obj.transform.position.x, transform.position.x, .1f) == true)
        {
            if (root.check_position2D_with_range(_obj.transform.position.y, transform.position.y + (root.alto_tile * _cant_tiles), .1f) == true)
            {
                _check = true;
            }
            if (root.check_position2D_with_range(_obj.transform.position.y, transform.position.y - (root.alto_tile * _cant_tiles), .1f) == true)
            {
                _check = true;
            }
        }

        if (root.check_position2D_with_range(_obj.transform.position.y, transform.position.y, .1f) == true)
        {
            if (root.check_position2D_with_range(_obj.transform.position.x, transform.position.x + (root.ancho_tile * _cant_tiles), .1f) == true)
            {
                _check = true;
            }
            if (root.check_position2D_with_range(_obj.transform.position.x, transform.position.x - (root.ancho_tile * _cant_tiles), .1f) == true)
            {
                _check = true;
            }
        }
        return _check;
    }

    public void accionar(string _tipo, GameObject _obj)
    {
        // Until finish_animacion_ataque runs, set_camino ignores new paths.
        queue_obj = _obj; //guarda referencia al objeto
        queue_action = _tipo; //guarda referencia al comando

        check_direccion_mirada(_obj.transform.position.x, _obj.transform.position.y);

        if (queue_action == "empuja")
        {
            crear_fx_secuencial(0, fx_accion); //crea efecto sonido
        }
        if (queue_action == "romper")
        {
            // Shares slot 3 with the dagger sound, so both advance the same clip order.
            crear_fx_secuencial(3, fx_att); //crea efecto sonido
        }

        esta_animando_golpe = true;
        body.SetTrigger("golpea"); 
    }

    private void check_continuacion_hielo()
    {
        // Flag 0 of the floor starts a slide, but only when the unit actually changed tile.
        // Starting a slide also stops the walk animation and drops the enemy target.
        bool[] _pisosTipos = tile_destino.GetComponent<nodo_caminata_bh>().get_tipo_piso_empujable();
        if (_pisosTipos[0] == true)
        {
            if (tile_actual != tile_destino)
            {
                esta_patinando = true;
                body.SetBool("camina", false);
                set_objetivo_enemigo(null);
            }
            else
            {
                esta_patinando = false;
            }
        }
        else
        {
            esta_patinando = false;
        }
    }

    /// <summary>
    /// Returns 1 only when the tile's victory type equals this unit's tipo. It returns 0 otherwise,
    /// including when there is no tile.
    /// </summary>
    public int check_piso_victoria() //si la unidad esta parada en su casilla de victoria le inidica a su animator que gana la partida
    {
        if (tile_actual != null)
        {
            //chequea si el piso es la casita de victoria
            if (tile_actual.GetComponent<nodo_caminata_bh>().get_player_victory() == tipo)
            {
                animar_ganar();
                return 1;
            }
            else
            {
                return 0;
            }
        }
        else
        {
            return 0;
        }
    }

    public void animar_ganar() //pone en modo posetiva a la unidad
    {
        body.SetTrigger("gana");
    }

    public GameObject get_tile_actual() //entrega el tile donde se encuentra el palyer
    {
        return tile_actual;
    }

    private void check_fx_delay()
    {
        if (delay_fx_walk > 0)
        {
            delay_fx_walk--;
        }
        if (delay_fx_select > 0)
        {
            delay_fx_select--;
        }
    }

    public bool get_esta_patinando()
    {
        return esta_patinando;
    }

	// Update is called once per frame
	void Update () {
        // Movement runs before the depth update, so sorting uses this frame's position.
        render_movement();
        set_orderDibujo();
        check_fx_delay();
	}
}
