// Stand-in of UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
// Not Unity: a plain list of objects in creation order; the frame loop that drives them is Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// un objeto destruido vale null, como en Unity
		static bool es_nulo(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => es_nulo(a) || es_nulo(b) ? es_nulo(a) && es_nulo(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !es_nulo(o);

		/// <summary>
		/// Unlike Unity, which also clones the GameObject behind a Component and returns the copied
		/// component, this stub casts the argument to GameObject, so passing a component throws
		/// InvalidCastException.
		/// </summary>
		public static Object Instantiate(Object original) => Clonador.clonar((GameObject)original, null);
		/// <summary>
		/// The rotation argument is ignored here, while Unity applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clonador.clonar((GameObject)original, position);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
		public static void Destroy(Object obj) => Engine.destruir(obj);
		/// <summary>
		/// Only a GameObject is accepted here, while Unity also takes a component and keeps its
		/// GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).transform.root.gameObject.conservar = true;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> componentes = new List<Component>();
		internal bool activo = true, asset, conservar;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			componentes.Add(transform);
			Engine.registrar(this);
		}

		public bool activeInHierarchy => activo && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activo = value;
		// un prefab es un asset: fuera de la escena
		internal bool es_asset => transform.root.gameObject.asset;

		public T GetComponent<T>() => componentes.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => componentes.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			agregar(c);
			if (!es_asset) Engine.enviar(c, "Awake");
			return c;
		}
		internal void agregar(Component c)
		{
			c.gameObject = this;
			componentes.Add(c);
			Engine.registrar(c);
		}

		public static GameObject Find(string name) => Engine.SceneObjects.FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.SceneObjects.FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.SceneObjects.Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool iniciado;
		/// <summary>
		/// This stub writes the message to the console, while Unity's print goes through Debug.Log.
		/// </summary>
		public static void print(object message) => Console.WriteLine(message);
	}

	public class Transform : Component
	{
		internal Transform padre;
		internal readonly List<Transform> hijos = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// posicion de mundo: la del padre mas la local (sin rotacion ni escala del padre)
		public Vector3 position
		{
			get => padre is null ? localPosition : padre.position + localPosition;
			set => localPosition = padre is null ? value : value - padre.position;
		}
		public Transform parent
		{
			get => padre;
			set
			{
				Vector3 mundo = position;
				padre?.hijos.Remove(this);
				padre = value;
				padre?.hijos.Add(this);
				position = mundo;
			}
		}
		public Transform root => padre is null ? this : padre.root;
		public Vector3 lossyScale => padre is null ? localScale : new Vector3(localScale.x * padre.lossyScale.x, localScale.y * padre.lossyScale.y, localScale.z * padre.lossyScale.z);
		/// <summary>
		/// Only direct children are matched here, by exact name, while Unity's Transform.Find also
		/// accepts slash-separated paths such as "Arm/Hand".
		/// </summary>
		public Transform Find(string name) => hijos.FirstOrDefault(h => !h.destroyed && h.name == name);
	}

	// copia de un GameObject con sus hijos y componentes, como Instantiate
	static class Clonador
	{
		internal static GameObject clonar(GameObject original, Vector3? posicion)
		{
			var mapa = new Dictionary<Object, Object>();
			GameObject copia = copiar(original, null, mapa);
			copia.name = original.name + "(Clone)";
			if (posicion.HasValue) copia.transform.position = posicion.Value;
			foreach (var par in mapa)
				if (par.Key is Component c && !(c is Transform)) copiar_campos(c, (Component)par.Value, mapa);
			foreach (var nuevo in mapa.Values.OfType<MonoBehaviour>().ToList())
				Engine.enviar(nuevo, "Awake");
			return copia;
		}

		static GameObject copiar(GameObject o, Transform padre, Dictionary<Object, Object> mapa)
		{
			var g = new GameObject(o.name) { tag = o.tag, activo = o.activo };
			mapa[o] = g;
			mapa[o.transform] = g.transform;
			g.transform.localPosition = o.transform.localPosition;
			g.transform.localScale = o.transform.localScale;
			if (!(padre is null))
			{
				g.transform.padre = padre;
				padre.hijos.Add(g.transform);
			}
			foreach (Component c in o.componentes.Where(c => !(c is Transform) && !c.destroyed))
			{
				var n = (Component)Activator.CreateInstance(c.GetType());
				g.agregar(n);
				mapa[c] = n;
			}
			foreach (Transform h in o.transform.hijos.Where(h => !h.destroyed).ToList())
				copiar(h.gameObject, g.transform, mapa);
			return g;
		}

		// campos publicos de los scripts; todos los de los componentes del motor
		static void copiar_campos(Component de, Component a, Dictionary<Object, Object> mapa)
		{
			const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
			// Private script fields marked SerializeField are skipped here, while Unity copies
			// them on Instantiate.
			for (Type t = de.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(flags))
					if ((f.IsPublic || t.Namespace == "UnityEngine") && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
						f.SetValue(a, remapear(f.GetValue(de), mapa));
		}

		// referencias dentro del original apuntan a las partes de la copia
		static object remapear(object v, Dictionary<Object, Object> mapa)
		{
			if (v is Object o && mapa.TryGetValue(o, out Object n)) return n;
			if (v is Array arr && arr.Rank == 1)
			{
				var copia = (Array)arr.Clone();
				for (int i = 0; i < copia.Length; i++) copia.SetValue(remapear(arr.GetValue(i), mapa), i);
				return copia;
			}
			return v;
		}
	}
}
