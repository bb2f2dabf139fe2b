using UnityEngine;

public class root : MonoBehaviour 
{
	//seteo de caracteristicas de mapas
	public static int columnas_tiles = 16;
	public static int filas_tiles = 14;
	//controlar velocidad del juego
	public static int difficulty = 1; //valores de 1 a 3

	//nivel a mostrar al seleccionar mapas
	public static int nivel = 1;
	public static int nivel_actual = 1;
	public static int nivel_real = 0;
	public static int nivel_max_per_mundo = 8;
	//pausar el juego sin divertic
	public static int delay_pause = 0;
	public static float ancho_tile = 1.391f;
	public static float alto_tile = 1.391f;
	public static bool game_paused = false;
	public static bool ganaste_el_juego = false;
	//controles de camara
	public static float cam_min_x;
	public static float cam_max_x;
	public static float cam_min_y;
	public static float cam_max_y;
	public static int follow_player = 1;

	//mundos de juego
	public static int mundo = 1;
	public static int mundo_actual = 1;
	public static int mundo_max = 8;

	public static bool ya_mostro_intro = false;
	//caracteriticas de render
	public static float camara_altura;
	public static float camara_ancho;
	public static float aspecto_actual;
	//puntajes por nivel - mapa que muestra sus estrellas conseguidas en cada nivel
	public static int[] estrellas = new int[64]; 
	/// <summary>
	/// Like estrellas: 64 slots, mundo_max 8 × nivel_max_per_mundo 8, indexed by nivel_real; an
	/// index of 64 or more throws.
	/// </summary>
	public static int[] medallas = new int[64]; 

	public static int full_game = 0;


	//precargar sprites
	public static Sprite[] piso1_spr;
	public  static Sprite[] piso2_spr;
	public static Sprite[] piso3_spr;
	public static Sprite[] objetos_spr;
	public static Sprite[] objetos_moviles_spr;

	public static Sprite[] anim_sniper1;
	public static Sprite[] anim_sniper2;
	public static Sprite[] anim_sniper3;

	public static Sprite[] anim_mono1;
	public static Sprite[] anim_mono2;
	public static Sprite[] anim_mono3;

	public static Sprite[] anim_ninja1;
	public static Sprite[] anim_ninja2;
	public static Sprite[] anim_ninja3;

	public static Sprite caja_vacia;
	

	
	/// <summary>
	/// Only a better result overwrites a saved one; a medal is difficulty - 1, so 0 to 2.
	/// </summary>
	public static void save_level(int _estrellas)
	{
		//guardar caracteristicas del nivel actual
		if(estrellas[nivel_real] < _estrellas) estrellas[nivel_real] = _estrellas;
		if(medallas[nivel_real] < difficulty-1) medallas[nivel_real] = difficulty-1;
		//pasar al siguiente nivel
		nivel_actual++;
		nivel_real++;
		// The unlocked level only advances while playing the furthest unlocked world; replaying an
		// earlier world leaves it unchanged.
		if(nivel_actual > nivel && mundo_actual == mundo) nivel = nivel_actual;
		//si acabo un mundo, cambar de mundo
		if(nivel_actual > nivel_max_per_mundo)
		{	
			// A world ends after level 8: the counter wraps to 1, and finishing the last world
			// sets ganaste_el_juego instead of opening another.
			nivel_actual = 1;
			if(mundo_actual >= mundo_max){ ganaste_el_juego = true; }
			else{ if(mundo_actual == mundo){mundo++; nivel = nivel_actual;} mundo_actual++; }
		}
		//guardar maximos alcanzados
		PlayerPrefs.SetInt("mundo_actual", mundo_actual);
		PlayerPrefs.SetInt("mundo", mundo);
		PlayerPrefs.SetInt("nivel_actual", nivel_actual);
		PlayerPrefs.SetInt("nivel", nivel);
		//guarda puntajes
		int aux_ind = 0;
		// All 64 star and medal slots are rewritten on every save.
		foreach(int val in estrellas)
		{
			save_star(val,aux_ind);
			aux_ind++;
		}
		aux_ind = 0;
		foreach(int val in medallas)
		{
			save_medal(val,aux_ind);
			aux_ind++;
		}

		PlayerPrefs.Save();
		
		
	}
	/// <summary>
	/// Writes only the progress counters, not stars or medals.
	/// </summary>
	void reset_levels()
	{
		PlayerPrefs.SetInt("mundo_actual", mundo_actual);
		PlayerPrefs.SetInt("mundo", mundo);
		PlayerPrefs.SetInt("nivel_actual", nivel_actual);
		PlayerPrefs.SetInt("nivel", nivel);
		PlayerPrefs.Save();
	}
	//guardar version completa
	static void save_full_game()
	{
		PlayerPrefs.SetInt("full_game", full_game);
		PlayerPrefs.Save();
	}
	//guardar las estrellas conseguidas en un nivel
	static void save_star(int _val, int _indx)
	{
		PlayerPrefs.SetInt("star_"+_indx, _val);
	}
	//obtener la cantidad de estrellas
	static int load_star(int _indx)
	{
		return PlayerPrefs.GetInt("star_"+_indx,0);
	}
	//guardar medallas conseguidas en un nivel
	static void save_medal(int _val, int _indx)
	{
		PlayerPrefs.SetInt("medal_"+_indx, _val);
	}
	//obtener la cantidad de medallas
	static int load_medal(int _indx)
	{
		return PlayerPrefs.GetInt("medal_"+_indx,0);
	}
	//cargar juego, niveles alcanzados y puntajes
	void load_game()
	{
		// Missing keys default to world 1, level 1, no stars and no full version.
		mundo_actual = PlayerPrefs.GetInt("mundo_actual",1);
		mundo = PlayerPrefs.GetInt("mundo", 1);
		nivel_actual = PlayerPrefs.GetInt("nivel_actual",1);
		nivel = PlayerPrefs.GetInt("nivel",1);
		full_game = PlayerPrefs.GetInt("full_game",0);
		for(int i = 0; i < estrellas.Length; i++)
		{
			estrellas[i] = load_star(i);
		}
		for(int i = 0; i < medallas.Length; i++)
		{
			medallas[i] = load_medal(i);
		}
	}
	//calcular profundidad de un objeto
	public static int calculate_depth_value(Vector3 _vect, int _offset )
	{
		// One tile row (1.391) shifts the order by about 139, more than the roughly 21 that a full
		// row width of x adds, so objects lower on screen always draw in front. Example: (2, -3)
		// gives 302.
		return (Mathf.RoundToInt(_vect.x + (_vect.y * -100) + _offset) );
	}
	//obtiene la posicion en tiles en base a unas coordenadas
	public static int[] position_to_grid(float _x, float _y)
	{
		// Rows grow downward into negative y, hence the sign flip. Example: (2.782, -4.173) gives
		// column 2, row 3.
		int grid_x = Mathf.RoundToInt(_x / ancho_tile);
		int grid_y = Mathf.RoundToInt(_y / alto_tile) * -1;
		return new int[2]{grid_x,grid_y};
	}
	//funciones de traduccion
	public static bool int_to_bool(int _n)
	{
		if(_n == 0) return false;
		return true;
	}
	//chequea si la distancia entre 2 numeros esta dentro del rango
	public static bool check_position2D_with_range(float _pos1,float _pos2,float _range)
	{
		float dist = _pos1 - _pos2;
		if(Mathf.Abs(dist) < _range)
		{
			return true;
		}
		return false;
	}
	//chequea si 2 posiciones en 2d estan dentro del rango
	public static bool check_position2D_with_range(Vector3 _pos1,Vector3 _pos2, float _range)
	{
		Vector3 dist = _pos1 - _pos2;
		// A square box test on x and y with strict bounds; z is ignored.
		if(Mathf.Abs(dist.x) < _range && Mathf.Abs(dist.y) < _range )
		{
			return true;
		}
		return false;
	}
	//obtiene la distancia e2 objetos 3d
	public static float get_distance_2d(Vector3 _pos1,Vector3 _pos2)
	{
		return (_pos1 - _pos2).magnitude;
	}
	//calcula el angulo de inclinacion entre 2 puntos
	public static float calc_angle_between_2_points(Vector3 _pos1, Vector3 _pos2)
	{
		Vector3 distance = _pos1 - _pos2;
		// The +90 makes 0 mean _pos1 is straight below _pos2; _pos1 directly to the right gives
		// 90.
		return Mathf.Atan2(distance.y,distance.x) * Mathf.Rad2Deg + 90;
	}
	//precargar sprites
	void preload_static_sprites()
	{
		piso1_spr = Resources.LoadAll<Sprite>("terreno/piso1");
		piso2_spr = Resources.LoadAll<Sprite>("terreno/piso2");
		piso3_spr = Resources.LoadAll<Sprite>("terreno/piso3");
		objetos_moviles_spr = Resources.LoadAll<Sprite>("terreno/objetos_moviles");
		caja_vacia = Resources.Load<Sprite>("terreno/caja_balas_vacia");
		//precarga de objetos estaticos
		Sprite[] objetos1_spr = Resources.LoadAll<Sprite>("terreno/objetos");
		Sprite[]objetos2_spr = Resources.LoadAll<Sprite>("terreno/objetos2");
		// objetos2 sprites follow the objetos ones, so their indices start at objetos1_spr.Length.
		objetos_spr = new Sprite[objetos1_spr.Length + objetos2_spr.Length];
		objetos1_spr.CopyTo(objetos_spr,0);
		objetos2_spr.CopyTo(objetos_spr,objetos1_spr.Length);
	}
	//chequea que la camara este bien alineada a los limites del mapa
	public static bool check_aspect_ratio_change()
	{
		// Exact float comparison; any change recomputes the camera size and bounds.
		if(Camera.main.aspect != aspecto_actual)
		{
			print("actual:   "+Camera.main.aspect);
			print("anterior: "+aspecto_actual);
			calculate_camara_size();
			return true;
		}
		return false;
	}	
	//calcula el alto y ancho de la camara
	static void calculate_camara_size()
	{
		camara_altura = Camera.main.orthographicSize;
		// orthographicSize is half the view height, so both values are half extents.
		camara_ancho = (Camera.main.orthographicSize * Camera.main.aspect);
		aspecto_actual = Camera.main.aspect;
		// Tile centers sit on multiples of the tile size from 0, so bounds reach half a tile past
		// the outer centers. Example: cam_max_x = 16 × 1.391 − 0.6955 = 21.5605, cam_min_y =
		// −18.7785.
		cam_min_x = -ancho_tile/2;
		cam_max_x =  (columnas_tiles * ancho_tile)  - ancho_tile/2;
		cam_min_y =  (filas_tiles * alto_tile) * -1 + alto_tile/2;
		cam_max_y =   0 + alto_tile/2; 
	}
	//cambiar transparencias globales
	public static void change_alpha(float _alpha, SpriteRenderer _obj)
	{
		// color returns a copy of the struct, so it must be assigned back for the change to take
		// effect.
		Color aux_color = _obj.color;
		aux_color.a = _alpha;
		_obj.color = aux_color;
	}
	
	public static void add_loading_screen()
	{
		GameObject load_sc = GameObject.Instantiate(obj_repository_bh.instance.loading_screen) as GameObject;
		// Parented to the camera so the loading screen follows it until the scene changes.
		load_sc.transform.parent = Camera.main.transform;
		load_sc.transform.position = Camera.main.transform.position;
	}
	// Use this for initialization
	void Start () 
	{

		track_screen_google("game_started");
		load_game();
		calculate_camara_size();
	}
	private int wait_splash=180;
	// Update is called once per frame
	void Update () 
	{

		
		// Counts 180 splash frames; the counter keeps going negative, so the handler is added and
		// the menu loaded only once.
		wait_splash--;
		if(wait_splash == 0)
		{

			ChartboostSDK.Chartboost.didClickInterstitial += didClickInterstitial ;
			Application.LoadLevel("main_menu");
		}
	}

	/// <summary>
	/// Either a store balance or the saved flag counts; the flag is then saved so later checks pass
	/// without the store.
	/// </summary>
	public static bool check_full_version()
	{
		//cuando compramos el juego por primera vez
		if(Soomla.Store.StoreInventory.GetItemBalance("full_game") > 0 || full_game == 1)
		{
			full_game = 1;
			save_full_game();
			return true;
		}
		
		return false;
	}

	void unlock_all_levels()
	{
		nivel_actual = 1;
		mundo_actual = 1;
		// The unlocked frontier becomes the last level of the last world, while play restarts at
		// world 1, level 1.
		nivel = nivel_max_per_mundo;
		mundo = mundo_max;
		reset_levels();
	}
	void test_def_level()
	{
		nivel_actual = 1;
		mundo_actual = 1;
		Application.LoadLevel("juego");
	}

	public static void ad_chartboost()
	{
		// Ads are skipped once full_game is 1.
		if(full_game != 1)
		{
			show_ad();
		}
	}

	public static void show_ad()
	{
		print("iniciando ad");
		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
	}

	public static void more_games()
	{
		print("iniciando ad");

		ChartboostSDK.Chartboost.showMoreApps_cydeza();
	}

	public static void didClickInterstitial ( ChartboostSDK.CBLocation location )
	{

		report_click_ad();

	}

	public static void report_click_ad()
	{
		
		print ( "click ad" );



		// Only Android and iOS report; other platforms send nothing.
		if(Application.platform == RuntimePlatform.Android)
		{
			Adjust.trackEvent("ADJUST_EVENT_CLICK_AD_ANDROID");
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Adjust.trackEvent("ADJUST_EVENT_CLICK_AD_IOS");
		}
	

	}

	public static void report_buy_game()
	{

		if(Application.platform == RuntimePlatform.Android)
		{
			Adjust.trackEvent("ADJUST_EVENT_BUY_GAME_ANDROID");
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Adjust.trackEvent("ADJUST_EVENT_BUY_GAME_IOS");
		}


		
	}

	public static void track_screen_google(string _str)
	{
		// Needs an object named GAv3 with GoogleAnalyticsV3 in the scene, otherwise this throws.
		GameObject.Find("GAv3").  GetComponent<GoogleAnalyticsV3>().LogScreen (new AppViewHitBuilder().SetScreenName(_str));
		
	}


}
