// Stand-in of Unity's player loop and services: Engine (frames, messages, scenes, mouse), Input, Screen, Application,
// PlayerPrefs, Resources. Not Unity: the host (example/) builds the scenes and feeds the input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objetos = new List<GameObject>();
		static readonly List<Component> componentes = new List<Component>();
		static readonly List<Object> por_destruir = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo>();
		static string escena_pendiente;
		static GameObject presionado;

		// el host construye cada escena por su nombre
		public static Action<string> SceneBuilder;
		public static string scene { get; private set; }
		public static bool quit;

		internal static void registrar(GameObject g) => objetos.Add(g);
		internal static void registrar(Component c) => componentes.Add(c);
		public static IEnumerable<GameObject> SceneObjects => objetos.Where(g => !g.destroyed && !g.es_asset && g.activeInHierarchy);
		static bool vivo(Behaviour b) => !b.destroyed && b.enabled && !b.gameObject.es_asset && b.gameObject.activeInHierarchy;

		// un prefab: fuera de la escena, nunca actualizado ni encontrado
		public static GameObject Prefab(GameObject g)
		{
			g.asset = true;
			return g;
		}

		public static void LoadScene(string nombre)
		{
			foreach (GameObject g in objetos.Where(g => !g.es_asset && !g.transform.root.gameObject.conservar).ToList())
				destruir_ahora(g);
			limpiar();
			scene = nombre;
			Console.WriteLine("scene: " + nombre);
			SceneBuilder(nombre);
		}

		// vacia todo (tambien lo conservado y los prefabs), para empezar de nuevo
		public static void Reset()
		{
			foreach (GameObject g in objetos.ToList()) destruir_ahora(g);
			limpiar();
			por_destruir.Clear();
			escena_pendiente = null;
			presionado = null;
			quit = false;
			Input.limpiar();
		}

		// un cuadro: Start pendientes, mensajes del mouse, Update, animadores, destrucciones, carga de escena
		public static void Frame()
		{
			bool hubo = true;
			while (hubo)
			{
				hubo = false;
				foreach (MonoBehaviour m in componentes.OfType<MonoBehaviour>().Where(m => !m.iniciado && vivo(m)).ToList())
				{
					m.iniciado = true;
					enviar(m, "Start");
					hubo = true;
				}
			}
			if (Input.bajo)
			{
				presionado = bajo_el_mouse();
				if (presionado) enviar(presionado, "OnMouseDown");
			}
			if (Input.subio && presionado)
			{
				GameObject g = presionado;
				presionado = null;
				enviar(g, "OnMouseUp");
				if (bajo_el_mouse() == g) enviar(g, "OnMouseUpAsButton");
			}
			foreach (MonoBehaviour m in componentes.OfType<MonoBehaviour>().Where(m => m.iniciado && vivo(m)).ToList())
				if (vivo(m)) enviar(m, "Update");
			foreach (Animator a in componentes.OfType<Animator>().Where(vivo).ToList())
				a.avanzar();
			foreach (Object o in por_destruir.ToList())
			{
				if (o is GameObject g) destruir_ahora(g);
				else if (o is Component c && !c.destroyed)
				{
					c.destroyed = true;
					c.gameObject.componentes.Remove(c);
				}
			}
			por_destruir.Clear();
			limpiar();
			Input.bajo = Input.subio = false;
			if (escena_pendiente != null)
			{
				string nombre = escena_pendiente;
				escena_pendiente = null;
				LoadScene(nombre);
			}
		}

		internal static void cargar(string nombre) => escena_pendiente = nombre;

		internal static void destruir(Object o)
		{
			if (!(o is null) && !por_destruir.Contains(o)) por_destruir.Add(o);
		}

		static void destruir_ahora(GameObject g)
		{
			foreach (Transform h in g.transform.hijos.ToList()) destruir_ahora(h.gameObject);
			g.destroyed = true;
			foreach (Component c in g.componentes) c.destroyed = true;
			g.transform.padre?.hijos.Remove(g.transform);
		}

		static void limpiar()
		{
			objetos.RemoveAll(g => g.destroyed);
			componentes.RemoveAll(c => c.destroyed);
		}

		// el collider habilitado mas cercano (menor z) bajo el mouse
		static GameObject bajo_el_mouse()
		{
			if (!Camera.main) return null;
			Vector2 punto = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D mejor = null;
			foreach (Collider2D c in componentes.OfType<Collider2D>().Where(vivo))
				if (c.OverlapPoint(punto) && (mejor is null || c.transform.position.z <= mejor.transform.position.z))
					mejor = c;
			return mejor?.gameObject;
		}

		// envia un mensaje por nombre a todos los scripts del objeto, privado o publico
		internal static void enviar(GameObject g, string mensaje)
		{
			foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>()) enviar(m, mensaje);
		}

		internal static void enviar(Component c, string mensaje)
		{
			Type tipo = c.GetType();
			if (!metodos.TryGetValue((tipo, mensaje), out MethodInfo metodo))
			{
				for (Type t = tipo; t != null && metodo == null; t = t.BaseType)
					metodo = t.GetMethod(mensaje, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				metodos[(tipo, mensaje)] = metodo;
			}
			try
			{
				metodo?.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		// el host mueve el mouse en pixeles de pantalla y aprieta o suelta el boton
		public static void Mouse(Vector3 pantalla, bool press = false, bool release = false)
		{
			Input.mousePosition = pantalla;
			Input.bajo = press;
			Input.subio = release;
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
		internal static bool bajo, subio;
		/// <summary>
		/// Only button 0 can report a press in this stub; Unity also reports the other mouse
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && bajo;
		public static bool GetMouseButtonUp(int button) => button == 0 && subio;
		internal static void limpiar()
		{
			bajo = subio = false;
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed here, while Unity reports the real window or display
		/// resolution.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		/// <summary>
		/// The platform is a fixed value in this stub; Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static void LoadLevel(string name) => Engine.cargar(name);
		public static void Quit()
		{
			Console.WriteLine("application: quit");
			// Quitting only prints and raises a flag for the host to read; Unity closes the
			// application.
			Engine.quit = true;
		}
	}

	// enteros guardados en un archivo de lineas "clave=valor"
	public static class PlayerPrefs
	{
		static string archivo;
		static Dictionary<string, int> valores = new Dictionary<string, int>();

		public static string file
		{
			get => archivo;
			set
			{
				archivo = value;
				valores = File.Exists(value)
					? File.ReadAllLines(value).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
					: new Dictionary<string, int>();
			}
		}
		/// <summary>
		/// Only integers are kept in this stub; Unity's PlayerPrefs also stores floats and strings.
		/// </summary>
		public static void SetInt(string key, int value) => valores[key] = value;
		public static int GetInt(string key, int defaultValue) => valores.TryGetValue(key, out int v) ? v : defaultValue;
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(archivo)));
			File.WriteAllLines(archivo, valores.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) => this.text = text;
	}

	// lee los recursos de texto de una carpeta Resources (no hay imagenes aqui)
	public static class Resources
	{
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static T Load<T>(string path) where T : Object
		{
			string archivo = Path.Combine(folder, path + ".txt");
			if (typeof(T) == typeof(TextAsset) && File.Exists(archivo))
				return (T)(Object)new TextAsset(File.ReadAllText(archivo)) { name = Path.GetFileName(path) };
			// Any type but TextAsset gives null in this stub; Unity's Resources.Load also loads
			// sprites, clips and other asset types.
			return null;
		}
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string carpeta = Path.Combine(folder, path);
			if (!Directory.Exists(carpeta)) return new T[0];
			return Directory.GetFiles(carpeta).Select(f => Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(f)))).Where(a => a != null).ToArray();
		}
	}
}
