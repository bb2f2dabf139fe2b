// Stand-in of the UnityEngine components the scripts use: SpriteRenderer, Camera, BoxCollider2D, Animator, AudioSource,
// and the assets Sprite, AudioClip, RuntimeAnimatorController. Not Unity: nothing is drawn or heard; the speaker prints.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// imagen en blanco: solo nombre y tamano en unidades de mundo
	public class Sprite : Object
	{
		public Vector2 size;
		public Sprite(string name, float width = 1, float height = 1)
		{
			this.name = name;
			size = new Vector2(width, height);
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) => this.name = name;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public override Bounds bounds
		{
			get
			{
				Vector3 escala = transform.lossyScale;
				Vector2 tam = sprite is null ? new Vector2(0, 0) : sprite.size;
				return new Bounds(transform.position, new Vector3(Math.Abs(tam.x * escala.x), Math.Abs(tam.y * escala.y), 0));
			}
		}
	}

	// camara ortografica centrada en su posicion
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

		float unidades_por_pixel => 2 * orthographicSize / Screen.height;
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unidades_por_pixel, c.y + (p.y - Screen.height / 2f) * unidades_por_pixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unidades_por_pixel + Screen.width / 2f, (p.y - c.y) / unidades_por_pixel + Screen.height / 2f, p.z - c.z);
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public abstract bool OverlapPoint(Vector2 point);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 centro = transform.position;
			// Only position and offset are used here; unlike Unity, the box is not scaled or
			// rotated with its transform.
			return Math.Abs(point.x - centro.x - offset.x) <= size.x / 2 && Math.Abs(point.y - centro.y - offset.y) <= size.y / 2;
		}
	}

	// datos de clips que da el host: que disparador (null = clip por defecto) termina, tras cuantos cuadros, con que evento
	public class RuntimeAnimatorController : Object
	{
		public class Clip
		{
			public string trigger;
			public int frames;
			public string evento;
		}
		public List<Clip> clips = new List<Clip>();
		public RuntimeAnimatorController(string name) => this.name = name;
	}

	public class Animator : Behaviour
	{
		RuntimeAnimatorController controlador;
		[NonSerialized] readonly HashSet<string> triggers = new HashSet<string>();
		[NonSerialized] readonly Dictionary<string, int> valores = new Dictionary<string, int>();
		[NonSerialized] readonly Dictionary<int, float> pesos = new Dictionary<int, float>();
		[NonSerialized] RuntimeAnimatorController.Clip actual;
		[NonSerialized] int quedan;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get => controlador;
			set
			{
				controlador = value;
				actual = null;
			}
		}

		public void SetTrigger(string name)
		{
			RuntimeAnimatorController.Clip clip = controlador?.clips.Find(c => c.trigger == name);
			if (clip == null)
			{
				triggers.Add(name);
				return;
			}
			actual = clip;
			quedan = clip.frames;
		}
		public void SetBool(string name, bool value) => valores[name] = value ? 1 : 0;
		public bool GetBool(string name) => valores.TryGetValue(name, out int v) && v != 0;
		public void SetInteger(string name, int value) => valores[name] = value;
		/// <summary>
		/// Layer weights are only stored in this stub and change nothing that plays, unlike Unity's
		/// Animator.
		/// </summary>
		public void SetLayerWeight(int layerIndex, float weight) => pesos[layerIndex] = weight;

		// un cuadro del clip en curso; al terminar manda su evento al objeto
		internal void avanzar()
		{
			if (controlador is null) return;
			if (actual == null)
			{
				RuntimeAnimatorController.Clip defecto = controlador.clips.Find(c => c.trigger == null);
				if (defecto == null) return;
				actual = defecto;
				quedan = defecto.frames;
			}
			if (--quedan > 0) return;
			RuntimeAnimatorController.Clip fin = actual;
			actual = null;
			if (fin.evento != null) Engine.enviar(gameObject, fin.evento);
		}
	}

	// el parlante imprime lo que suena y a que volumen
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float volumen = 1;
		[NonSerialized] bool sonando;
		// la musica que suena cambia de volumen al momento
		public float volume
		{
			get => volumen;
			set
			{
				bool cambio = value != volumen;
				volumen = value;
				if (cambio && sonando && loop) sonar(clip, volumen, loop);
			}
		}
		public void Play()
		{
			sonando = true;
			sonar(clip, volume, loop);
		}
		/// <summary>
		/// The position argument is ignored in this stub, which only prints the clip and volume;
		/// Unity plays the sound placed at that point.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) => sonar(clip, volume, false);
		static void sonar(AudioClip clip, float volume, bool loop) =>
			Console.WriteLine(FormattableString.Invariant($"sound: {clip?.name} at volume {volume:0.00}") + (loop ? " (loop)" : ""));
	}
}
