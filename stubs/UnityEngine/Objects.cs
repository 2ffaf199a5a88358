// Stand-in for the Unity 4 engine (not the real UnityEngine): objects, game objects, components and their hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// as in Unity, a destroyed object compares equal to null and is false as a bool
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !((object)o == null || o.destroyed); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			// Anything but a GameObject comes back as the same object, not a copy, unlike Unity,
			// which clones any Object it is given.
			return go == null ? original : Engine.Clone(go, null, null);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone((GameObject)original, position, rotation);
		}

		public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DestroyImmediate(Object obj) { if (obj) Engine.DestroyNow(obj); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.objects.SelectMany(g => g.components).OfType<T>().Where(c => !c.destroyed).ToArray();
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool placeholder, kept, asset, scriptMade;
		Transform objectTransform;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { scriptMade = true; }
		internal GameObject(string name, bool isAsset)
		{
			this.name = name;
			asset = isAsset;
			objectTransform = new Transform();
			objectTransform.gameObject = this;
			components.Add(objectTransform);
			if (!asset) Engine.objects.Add(this);
		}

		public Transform transform { get { return objectTransform; } }
		public Renderer renderer { get { return GetComponent<MeshRenderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Renderer)) type = typeof(MeshRenderer);
			if (type == typeof(Collider)) type = typeof(BoxCollider);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			// as Unity's serializer: each null public field of a serializable class gets an instance
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type ft = f.FieldType;
				if (f.GetValue(c) == null && ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null && ft != typeof(string))
				{
					f.SetValue(c, Activator.CreateInstance(ft));
				}
			}
			components.Add(c);
			if (!asset) Engine.Added(c);
			return c;
		}

		// a placeholder answers with a new component when it has none
		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed) return (T)c;
			}
			// Unity gives null for a missing component whatever the object.
			return placeholder ? AddComponent<T>() : null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
		}

		public void SendMessage(string methodName, object value)
		{
			// A component with no method of that name is passed over in silence, where Unity's
			// default option logs an error when no receiver is found.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo m = Engine.Message(b.GetType(), methodName);
				if (m != null && !b.destroyed) Engine.Call(b, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects)
			{
				if (!g.destroyed && g.name == name) return g;
			}
			// what a script made and destroyed is gone; a scene object no script made is a placeholder
			return Engine.gone.Contains(name) ? null : Engine.Placeholder(name, null);
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject g in Engine.objects)
			{
				if (!g.destroyed && g.tag == tag) return g;
			}
			// When no live object has the tag, a placeholder carrying it is made, so this never
			// gives null; Unity gives null there, and throws for a tag it does not define.
			GameObject p = Engine.Placeholder(tag, null);
			p.tag = tag;
			return p;
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject g = new GameObject(type.ToString());
			g.AddComponent<MeshRenderer>();
			// Every primitive gets a BoxCollider and no MeshFilter, while Unity gives a sphere a
			// SphereCollider, a capsule or cylinder a CapsuleCollider and a plane a MeshCollider.
			g.AddComponent<BoxCollider>();
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		internal Component CloneFor(GameObject g)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = g;
			c.destroyed = false;
			c.Cloned();
			return c;
		}
		internal virtual void Cloned() { }
		// the engine's own work for a component each frame (physics)
		internal virtual void Step() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override void Cloned() { started = false; }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 lossyScale { get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		// setting the parent keeps the world position, rotation and scale, as in Unity
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPos = position;
				Quaternion worldRot = rotation;
				Vector3 worldScale = lossyScale;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				rotation = worldRot;
				position = worldPos;
				localScl = value == null ? worldScale : Divide(worldScale, value.lossyScale);
			}
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = localPos + localRot * Vector3.Scale(localScl, p);
			return parentTransform == null ? q : parentTransform.TransformPoint(q);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			return Divide(Quaternion.Inverse(localRot) * (q - localPos), localScl);
		}
		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.Self ? rotation * translation : translation);
		}
		public void Rotate(float x, float y, float z) { localRot = localRot * Quaternion.Euler(x, y, z); }

		// a placeholder answers with a new placeholder child when it has none of that name
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children)
				{
					if (c.name == part && !c.destroyed) { found = c; break; }
				}
				if (found == null)
				{
					if (!t.gameObject.placeholder) return null;
					found = Engine.Placeholder(part, t, t.gameObject.asset).transform;
				}
				t = found;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
