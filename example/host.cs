// El host: arranca la primera escena, corre los cuadros y lee una orden por linea de la entrada estandar.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class host {

	public static void Main(){
		// Parsing and the 0.00 output use '.' as the decimal separator whatever the machine's
		// locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "mono_ninja_sniper", "playerprefs.txt");
		Application.platform = RuntimePlatform.Android;
		iniciar();
		string _linea;
		// Stops at end of input, at "quit", or once the engine quits.
		while (!Engine.quit && (_linea = Console.ReadLine()) != null){
			if(_linea.Trim() == "quit") break;
			ejecutar(_linea);
		}
	}

	public static void iniciar(){
		Engine.Reset();
		Engine.SceneBuilder = escenas.construir;
		Engine.LoadScene("splash");
	}

	// una orden: frames N, click X Y, down X Y, move X Y, up X Y, state, ad
	public static void ejecutar(string _linea){
		string[] _partes = _linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(_partes.Length == 0) return;
		// A word that does not parse becomes NaN, so the check below rejects it instead of letting
		// it pass as zero.
		float[] _n = _partes.Skip(1).Select(p => float.TryParse(p, CultureInfo.InvariantCulture, out float _v) ? _v : float.NaN).ToArray();
		// Leading numbers the command needs: 1 for frames, 2 for pointer commands, 0 otherwise.
		// Extra numbers are ignored.
		int _pide = _partes[0] == "frames" ? 1 : new[]{ "click", "down", "move", "up" }.Contains(_partes[0]) ? 2 : 0;
		if(_n.Length < _pide || _n.Take(_pide).Any(float.IsNaN)){ Console.WriteLine("needs " + _pide + " numbers: " + _linea); return; }
		switch (_partes[0]){
			case "frames": cuadros((int)_n[0]); break;
			case "click":
				Vector3 _pantalla = pantalla(_n);
				Engine.Mouse(_pantalla, press: true);
				// Press and release run on separate frames, so the game sees the button held for
				// one frame.
				cuadros(1);
				Engine.Mouse(_pantalla, release: true);
				cuadros(1);
				break;
			case "down": Engine.Mouse(pantalla(_n), press: true); cuadros(1); break;
			case "move": Engine.Mouse(pantalla(_n)); cuadros(1); break;
			case "up": Engine.Mouse(pantalla(_n), release: true); cuadros(1); break;
			case "state": estado(); break;
			case "ad": ChartboostSDK.Chartboost.clickInterstitial(); break;
			default: Console.WriteLine("unknown command: " + _partes[0]); break;
		}
	}

	static void cuadros(int _cantidad){
		for (int i = 0; i < _cantidad && !Engine.quit; i++){
			Engine.Frame();
		}
	}

	// punto de mundo a pixeles de pantalla con la camara principal
	static Vector3 pantalla(float[] _n){
		return Camera.main.WorldToScreenPoint(new Vector3(_n[0], _n[1], 0));
	}

	// cada objeto activo que muestra un sprite
	static void estado(){
		foreach (SpriteRenderer _r in Engine.SceneObjects.SelectMany(g => g.GetComponents<SpriteRenderer>())){
			if(_r.enabled && _r.sprite != null){
				Vector3 _p = _r.transform.position;
				Console.WriteLine($"{_r.name} [{_r.tag}] {_p.x:0.00} {_p.y:0.00} {_r.sprite.name} {_r.color.a:0.00}");
			}
		}
	}
}
