// Ayuda de las pruebas: arranca el juego como el host, da ordenes y lee lo que imprime.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// shared statics (console, prefs file, root) require the assembly attribute above to run tests one
/// at a time
/// </summary>
public static class juego {

	public static StringWriter salida;

	// desde el splash, con preferencias nuevas (o las dadas)
	public static void iniciar(params (string clave, int valor)[] _prefs){
		// a new file per start so no test sees progress saved by another
		string _archivo = Path.Combine(Path.GetTempPath(), "prefs_" + Guid.NewGuid() + ".txt");
		File.WriteAllLines(_archivo, _prefs.Select(p => p.clave + "=" + p.valor));
		PlayerPrefs.file = _archivo;
		// reset every start because mapa points it at a temporary folder
		Resources.folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		Application.platform = RuntimePlatform.Android;
		// root fields are static and outlive a test, so they are set back here
		root.ya_mostro_intro = false;
		root.ganaste_el_juego = false;
		root.difficulty = 1;
		salida = new StringWriter();
		// a fresh writer per start keeps dijo from matching output of earlier tests
		Console.SetOut(salida);
		host.iniciar();
		// enough frames for the splash to hand over to main_menu, as inicio checks
		orden("frames 181");
	}

	public static void orden(params string[] _lineas){
		foreach (string _l in _lineas) host.ejecutar(_l);
	}

	// Play en el menu principal y luego el nodo del nivel n
	public static void nivel(int _n){
		// Play, wait for the camera, then the node of level n at x = -6.3 + (n - 1) * 1.8, so
		// level 3 is at -2.7
		orden("click 0 20", "frames 200", "click " + (-6.3f + (_n - 1) * 1.8f) + " 1", "frames 2");
	}

	// click en la casilla (columna, fila) del mapa
	public static void casilla(int _c, int _f, int _cuadros = 0){
		// rows grow downward, so column 2 row 1 is clicked at (2 * ancho_tile, -alto_tile)
		orden("click " + _c * root.ancho_tile + " " + -_f * root.alto_tile, "frames " + _cuadros);
	}

	// mapa de prueba: piso abierto con algunas celdas (capa, columna, fila, valor), jugado como nivel 1_4
	public static void mapa(string _cabecera, params (int capa, int c, int f, int v)[] _celdas){
		// nine layers of 16x14 = 224 cells, layer 3 all 1 as the floor
		int[][] _capas = Enumerable.Range(0, 9).Select(k => Enumerable.Repeat(k == 3 ? 1 : 0, 224).ToArray()).ToArray();
		// row major with width 16, so (c 2, f 1) is index 18
		foreach (var _celda in _celdas) _capas[_celda.capa][_celda.f * 16 + _celda.c] = _celda.v;
		string _carpeta = Path.Combine(Path.GetTempPath(), "mapas_" + Guid.NewGuid());
		Directory.CreateDirectory(Path.Combine(_carpeta, "mapas"));
		// layer 0 is never written, so cells given for it are lost
		File.WriteAllText(Path.Combine(_carpeta, "mapas", "1_4.txt"), _cabecera + ";" + string.Join(";", _capas.Skip(1).Select(k => string.Join(",", k))));
		Resources.folder = _carpeta;
		root.mundo_actual = 1;
		root.nivel_actual = 4;
		root.nivel_real = 3;
		// loads 1_4.txt from the folder set above
		Application.LoadLevel("juego");
		orden("frames 2");
	}

	// click sobre un objeto de la escena por su nombre
	public static void click_en(string _nombre, int _cuadros = 0){
		Vector3 _p = uno<Transform>(_nombre).position;
		orden("click " + _p.x + " " + _p.y, "frames " + _cuadros);
	}

	public static game_manager_bh manager(){
		return GameObject.FindGameObjectWithTag("manager").GetComponent<game_manager_bh>();
	}

	public static nodo_caminata_bh nodo(int _c, int _f){
		return manager().nodos_mapa_script[_c, _f];
	}

	// el objeto esta en la casilla (columna, fila)
	public static void en(Component _o, int _c, int _f){
		Assert.Equal(new[]{ _c, _f }, casilla_de(_o.gameObject));
	}

	/// <summary>
	/// First throws if no scene object has that name
	/// </summary>
	public static T uno<T>(string _nombre){
		return Engine.SceneObjects.First(g => g.name == _nombre).GetComponent<T>();
	}

	public static GameObject[] con_tag(string _tag){
		return GameObject.FindGameObjectsWithTag(_tag);
	}

	// el personaje de tipo 1 mono, 2 ninja, 3 sniper
	public static player_mapa_bh personaje(int _tipo){
		// First throws if no character of that type is on the map
		return con_tag("Player").Select(p => p.GetComponent<player_mapa_bh>()).First(p => p.get_tipo() == _tipo);
	}

	public static int[] casilla_de(GameObject _g){
		return root.position_to_grid(_g.transform.position.x, _g.transform.position.y);
	}

	public static bool dijo(string _texto){
		return salida.ToString().Contains(_texto);
	}
}
