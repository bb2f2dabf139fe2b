/*
 * Holds the state of one cell of the walking grid: blocked, water, slit, chest, enemy or player on
 * it, covered by enemy sight or hearing, plus its floor's push directions and colour. Setters keep
 * the derived mirable flag in step through check_mirable, and the sight and hearing setters redraw
 * the cell's overlay sprite. Moving objects block and release the cell with set_pared_obj_movil
 * and ask get_no_caminable_obj_movil before entering.
 */
using UnityEngine;

public class nodo_caminata_bh : MonoBehaviour {
	private bool no_caminable;
	private bool rendija;
	private bool agua;
	private bool vision;
	private bool escucha;
	private bool enemigo;
	private bool player;
	private bool mirable = true;
	private bool es_cofre;
	private bool test;
	private bool test_anterior;
	private bool pared_movil_sobre_agua;
	private bool es_resbaloso;
	private bool puede_empujar_up;
	private bool puede_empujar_down;
	private bool puede_empujar_der;
	private bool puede_empujar_izq;
	private GameObject rendija_objetivo;
	private GameObject estrella_objetivo;
	private GameObject tile_objetivo;
	private int player_victory;
	private bool debug_mode; // para ver mapa caminata
	private Sprite sprite_actual;
	private SpriteRenderer sp_renderer;
	/// <summary>
	/// Read once when the component is created, so later changes to root.difficulty do not reach an
	/// existing node; at 3 or above the sight and hearing overlays stay hidden.
	/// </summary>
	private int dificultad = root.difficulty;
	private int bloque_color;
	private int nr_obj;

	//vars global
	public float g;
	public float h;
	public float f;
	public GameObject parentNode;

	public void set_player_victory(int _n){
		player_victory = _n;
	}

	public int get_player_victory(){
		return player_victory; 
	}

	/// <summary>
	/// The argument goes straight into no_caminable, so passing true marks the cell blocked.
	/// sp_renderer must be fetched first because clear_sentidos draws through it.
	/// </summary>
	public void init(bool _caminable){
		sp_renderer = GetComponent<SpriteRenderer> ();
		sprite_actual = obj_repository_bh.instance.area_vision;
		this.clear_sentidos ();
		this.set_caminable (_caminable);
		this.set_rendija (false);
		this.set_agua (false);
	}

	public void set_bloque_color(int _color, int _nr){
		bloque_color = _color;
		nr_obj = _nr;
	}

	/// <summary>
	/// Clears the floor's slippery and push flags, so get_es_superficie_empujable turns false and
	/// no block can be pushed onto or off this cell afterwards.
	/// </summary>
	public void blockea_bloque_color(){
		es_resbaloso = false;
		puede_empujar_up = false;
		puede_empujar_down = false;
		puede_empujar_der = false;
		puede_empujar_izq = false;
	}

	public void abre_puerta(){
		foreach (GameObject _objeto in GameObject.FindGameObjectsWithTag ("puerta")) {
			_objeto.GetComponent<puerta_juego_bh>().check_open_close(nr_obj);
		}
	}

	public int get_tipo_color(){
		return bloque_color;
	}

	/*****************************************
	 * nuevos tiles y empujables
	 ****************************************/

	public void set_tile_grafico (GameObject _tile){
		tile_objetivo = _tile; 
	}

	public GameObject get_tile_grafico(){
		return tile_objetivo;
	}

	public void set_tipo_piso_empujable (bool _resbaloso, bool _up, bool _down, bool _der, bool _izq){
		es_resbaloso = _resbaloso;
		puede_empujar_up = _up;
		puede_empujar_down = _down;
		puede_empujar_der = _der;
		puede_empujar_izq = _izq;
	}

	/// <summary>
	/// Order: 0 slippery, 1 up, 2 down, 3 right, 4 left; callers index by these positions.
	/// </summary>
	public bool[] get_tipo_piso_empujable(){
		return new bool[] {
			es_resbaloso, 
			puede_empujar_up, 
			puede_empujar_down, 
			puede_empujar_der, 
			puede_empujar_izq
		};
	}

	/// <summary>
	/// Pushable floor needs no player, no enemy, not blocked and at least one push direction; the
	/// slippery flag alone is not enough.
	/// </summary>
	public bool get_es_superficie_empujable(){
		if (player || enemigo || no_caminable)
			return false;
		if (puede_empujar_up || puede_empujar_down || puede_empujar_der || puede_empujar_izq)
			return true;
		else
			return false;
	}

	public void set_cofre ( bool _estado ){
		es_cofre = _estado;
	}

	public bool get_cofre (){
		return es_cofre;
	}

	public void set_rendija_objetivo ( GameObject _rendija ){
		rendija_objetivo = _rendija;
	}
	
	public GameObject get_rendija_objetivo (){
		return rendija_objetivo;
	}

	public void set_estrella_objetivo ( GameObject _estrella_objetivo ){
		estrella_objetivo = _estrella_objetivo;
	}
	
	public GameObject get_estrella_objetivo () {
		return estrella_objetivo;
	}

	public bool get_rendija (){
		return rendija;
	}

	/// <summary>
	/// Index order: 0 no_caminable, 1 mirable, 2 rendija, 3 agua, 4 enemigo, 5 escucha, 6 vision, 7
	/// player.
	/// </summary>
	public bool[] get_nodo(){
		bool[] _estado = {
			this.no_caminable,
			this.mirable,
			this.rendija,
			this.agua,
			this.enemigo,
			this.escucha,
			this.vision,
			this.player
		};
		return _estado;
	}
	
	public bool get_no_caminable(){
		return no_caminable;
	}

	/// <summary>
	/// Priority order: water reports true, then sight, hearing or an enemy reports false even on a
	/// blocked cell, and only then the blocked flag decides. Example: a blocked cell under enemy
	/// vision returns false.
	/// </summary>
	public bool get_no_caminable_cierra(){
		if (agua)
			return true;
		if (vision || escucha || enemigo)
			return false;
		if (no_caminable)
			return true;
		return false; 
	}

	/// <summary>
	/// True means a moving block may not enter, and every cell that is not pushable floor returns
	/// true. On pushable floor no_caminable is already false, so both returns inside the branch
	/// give false.
	/// </summary>
	public bool get_no_caminable_obj_movil(){
		// Esta bien, esto es para ver si un bloque se puede mover. Dejar asi!!!
		if (get_es_superficie_empujable ()) {
			if(mirable && !agua)
				return false;
			return no_caminable;
		}
		return true; // otros tiles quemantes, surbibles, empujables, etc. pueden permitir el ingreso al tile de un bloque
	}

	public void clear_sentidos(){
		set_vision (false);
		set_escucha (false);
		check_estado_nodo_y_color ();
	}
	
	public void set_enemigo( bool _enemigo ){
		enemigo = _enemigo;
		check_mirable ();
		if (debug_mode) {
			sp_renderer.enabled = true;
			sp_renderer.sprite = obj_repository_bh.instance.area_debug;
		}
	}
	
	public void set_player( bool _player ){
		player = _player;
	}

	public bool get_player(){
		return player;
	}

	public void set_vision( bool _vision ){
		vision = _vision;
		check_estado_nodo_y_color ();
	}

	public void set_escucha( bool _escucha ){
		escucha = _escucha;
		check_estado_nodo_y_color ();
	}

	/// <summary>
	/// Sight wins over hearing; with neither the overlay is hidden at every difficulty.
	/// </summary>
	private void check_estado_nodo_y_color( ){
		if (vision) {
			if(dificultad < 3){
				sp_renderer.enabled = true;
				sprite_actual = obj_repository_bh.instance.area_vision;
				change_sprite();
			}else{
				sp_renderer.enabled = false;
			}
		}else if (escucha) {
			if(dificultad < 3){
				sp_renderer.enabled = true;
				sprite_actual = obj_repository_bh.instance.area_escucha;
				change_sprite();
			}else{
				sp_renderer.enabled = false;
			}
		}else {
			sp_renderer.enabled = false;
		}
	}

	/// <summary>
	/// Player attribute 4 hides the overlay on cells in sight and attribute 3 on cells only heard;
	/// every other case, including cells with neither, turns the renderer on.
	/// </summary>
	public void check_player_visivility(GameObject _player){
		if(dificultad < 3){
			bool[] mochila_player_attr = _player.GetComponent<player_mapa_bh>().get_atributos_caminata();
			if (vision && mochila_player_attr[4])
				sp_renderer.enabled = false;
			else if (!vision && escucha && mochila_player_attr[3])
				sp_renderer.enabled = false;
			else
				sp_renderer.enabled = true;
		}
	}
	
	private void change_sprite(){
		if (sprite_actual != null) {
			sp_renderer.sprite = sprite_actual;
		}
	}

	public void set_rendija ( bool _rendija ){
		rendija = _rendija;
		if (debug_mode) {
			if(rendija){
				sp_renderer.sprite = obj_repository_bh.instance.area_escucha;
				sprite_actual = sp_renderer.sprite;
			}else{
				if(sprite_actual != null)
					sp_renderer.sprite = sprite_actual;
			}
		}
	}
	
	/// <summary>
	/// Only true is ever stored; false leaves agua as it was and just rechecks mirable.
	/// </summary>
	public void set_agua ( bool _agua ){
		if (_agua)
			agua = _agua;
		check_mirable ();
		if (debug_mode) {
			if(agua){
				sp_renderer.sprite = obj_repository_bh.instance.area_debug;
				sprite_actual = sp_renderer.sprite;
			}else{
				if(sprite_actual != null)
					sp_renderer.sprite = sprite_actual;
			}
		}
	}

	/// <summary>
	/// mirable is recomputed only when the cell becomes free; callers that block the cell set or
	/// recheck it themselves.
	/// </summary>
	public void set_caminable ( bool _caminable ){
		if (sprite_actual != null) 
			sp_renderer.sprite = sprite_actual;
		no_caminable = _caminable;
		if (!no_caminable) {
			check_mirable ();
		}
		if (debug_mode) {
			if ( no_caminable )
				sp_renderer.enabled = true;
			else
				sp_renderer.enabled = false;
		}
	}

	public void set_pared_casa(){
		set_caminable (true);
		set_rendija (false);
		set_agua (false);
	}

	/// <summary>
	/// A water cell keeps its blocked flag on release and only loses pared_movil_sobre_agua, which
	/// is what keeps it opaque while a block sits on the water.
	/// </summary>
	public void set_pared_obj_movil(bool _estado){
		//si el estado es true, el nodo de la matrix se bloquea
		//si el estado es false se verifican estados individuales por si hay algo importante en el nodo que ya no se tiene que bloquear
		if (_estado) {
			set_caminable (_estado);
			set_mirable (false);
			if (agua)
				pared_movil_sobre_agua = true;
		} else {
			//pregunto si recursos como agua (tocarlo una vez) estan listos para desbloquear
			if (!agua) {
				set_caminable (_estado);
			}else{
				pared_movil_sobre_agua = false;
			}
			check_mirable();
		}
	}

	public void set_pared( bool _estado){
		set_caminable (_estado);
		check_mirable (); // en mirable va lo indispensable no mas
	}

	private void set_mirable ( bool _estado ){
		mirable = _estado;
	}

	/// <summary>
	/// A blocked water cell alone stays see-through; a moving block on it or an enemy makes it
	/// opaque.
	/// </summary>
	private void check_mirable(){
		if( no_caminable && !agua || enemigo || pared_movil_sobre_agua){ //con pared movil
			mirable = false;
		}else{
			mirable = true;
		}
	}

	/// <summary>
	/// Saves whether the renderer was on and its sprite; clear_test_node restores both only after
	/// test_nodo has run.
	/// </summary>
	public void test_nodo(){
		if (sp_renderer.enabled) {
			test_anterior = true;
			sprite_actual = sp_renderer.sprite;
		}
		sp_renderer.enabled = true;
		sp_renderer.sprite = obj_repository_bh.instance.area_debug;
		test = true;
	}

	public void clear_test_node(){
		if (test) {
			test = false;
			sp_renderer.enabled = test_anterior;
			sp_renderer.sprite = sprite_actual;
			test_anterior = false;
		}
	}

	void Update () {
	}





}
