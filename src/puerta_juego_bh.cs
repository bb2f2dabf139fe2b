using UnityEngine;

public class puerta_juego_bh : MonoBehaviour
{
    public RuntimeAnimatorController puerta_side; //si esta donde debe pasar el player de costado, tiene la animación de costado
    private bool abierto;
    private int nr_obj; //guarda el evento que activa la puerta
    
    //components
    private SpriteRenderer sp_renderer;
    private Animator body;
    private game_manager_bh game_manager;

    private GameObject tile_actual;

    public void init(int _nr, int _frame_original) {
        nr_obj = _nr;
        game_manager = GameObject.FindGameObjectWithTag("manager").GetComponent<game_manager_bh>();
        body = GetComponent<Animator>();
        tile_actual = game_manager.get_nodo_caminata(transform.position);

        nr_obj = game_manager.ask_behavior(_nr); //me pide a que le tengo que hacer caso
        block_camino(true); //cierro el camino en el tile donde esta

        check_animations_tipe(_frame_original); //chequea si la puerta esta en el costado, para usar la animación específica
    }

    private void block_camino(bool _estado) //modifica el estado si se puede o no pasar por el nodo
    {
        if (tile_actual != null)
        {
            tile_actual.GetComponent<nodo_caminata_bh>().set_pared(_estado);
        }
    }

    private void check_animations_tipe(int _nr)
    {
        if (_nr != 26) //si no es la 26, la puerta esta al costado
        {
            if (puerta_side != null)
            {
                body.runtimeAnimatorController = puerta_side; //reemplaza el set de animaciones
            }
        }
    }

    void Start() {
        sp_renderer = GetComponent<SpriteRenderer>();
        sp_renderer.sortingLayerName = "objetos";
        body = GetComponent<Animator>();
        pop_up();
    }
	
	void Update() {
	
	}

    private void check_depth()
    {
        if (abierto) {
            pop_down();
            block_camino(false);
        }
        else {
            pop_up();
        }
        game_manager.refresh_vision(); //le pide al game manager, que actualice el panel de visión
    }

    public void check_open_close(int _nr) //chequea si es esta puerta la activa el botón que le llega a parámetros
    {
        if (nr_obj == _nr)
        {
            music_manager.play_sound(music_repository.music_box.fx_door);
            if (abierto)
            {
                abierto = false;
                block_camino(true);
                set_trigger("close"); //comienza la animatión de cierre
                check_atake_players(); //si un player estaba en la puerta, lo aplasta
            }
            else
            {
                abierto = true;
                set_trigger("open"); //comienza la animación de apertura
                
            }
        }
    }

    private void check_atake_players()
    {
        //por cada player evalua si un player colisiona con la puerta
        GameObject[] _players = GameObject.FindGameObjectsWithTag("Player");
       
        foreach (GameObject _player in _players)
        {
            if (game_manager.check_colision_range(_player, gameObject, .50F))
            {
                _player.GetComponent<player_mapa_bh>().recive_dmg(99, "puerta"); //mata de un solo golpe al player
            }
        }
    }

    private void set_trigger(string _tipo)
    {
        if (body != null)
        {
            body.SetTrigger(_tipo);
        }
    }

    private void pop_up() //chequea players, y hace el depth la onda volteada
    {
        check_atake_players();
        sp_renderer.sortingOrder = root.calculate_depth_value(transform.position, 0);
    }

    private void pop_down()
    {
        sp_renderer.sortingOrder = root.calculate_depth_value(transform.position, -1000);
        
    }
}
